/*
 * Names a department within an organization by id.
 */
namespace CoreDomain
{
    public class DepartmentMasterDTO
    {
        public int ID { get; set; }
        public int OrganizationId { get; set; }
        public string DepartmentName { get; set; }
    }
}

/*
 * Names a sub-department and links it to a department by id.
 */
namespace CoreDomain
{
    public class SubDepartmentMasterDTO
    {
        public int ID { get; set; }
        public int DepartmentId { get; set; }
        public string SubDepartmentName { get; set; }
    }
}

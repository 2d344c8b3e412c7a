/*
 * Links a branch name and its hospital branch id to an organization id.
 */
namespace CoreDomain
{
    public class BranchMasterDTO
    {
        public int ID { get; set; }
        public int OrganizationId { get; set; }
        public int HospitalBranchId { get; set; }
        public string BranchName { get; set; }
    }
}

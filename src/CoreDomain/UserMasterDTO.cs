/*
 * Carries a user's id, name and email, plus an optional organization id.
 */
namespace CoreDomain
{
    public class UserMasterDTO
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string EmailId { get; set; }
        public int? OrganizationId { get; set; }
    }
}

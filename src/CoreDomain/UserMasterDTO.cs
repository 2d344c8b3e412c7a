namespace CoreDomain
{
    public class UserMasterDTO
    {
        public string UserName { get; set; }
        public int? OrganizationId { get; set; }
    }
}

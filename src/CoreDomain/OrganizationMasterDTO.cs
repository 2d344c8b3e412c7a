/*
 * Ties an organization name to a hospital id and hospital code.
 */
namespace CoreDomain
{
    public class OrganizationMasterDTO
    {
        public int ID { get; set; }
        public int HospitalId { get; set; }
        public string HospitalCode { get; set; }
        public string OrganizationName { get; set; }
    }
}

/*
 * Describes a named configuration entry of a given ICTypeId for a hospital, with audit fields and
 * active and deleted flags.
 */
namespace CoreDomain
{
    public class ItemConfigurationDTO
    {
        public int Id { get; set; }
        public int ICTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int HospitalId { get; set; }
    }
}

/*
 * Describes a product type with code and name, plus a numbering prefix with start and current
 * values, per hospital and branch. It also carries audit fields, active and deleted flags, an
 * entity id and a NoDuration flag.
 */
namespace CoreDomain
{
    public class ProductTypeMASDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Prefix { get; set; }
        public int StartValue { get; set; }
        public int CurrentValue { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int EntityId { get; set; }
        public bool NoDuration { get; set; }
    }
}

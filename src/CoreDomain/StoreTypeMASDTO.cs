/*
 * Holds one store type name with active and deleted flags and audit fields.
 */
namespace CoreDomain
{
    public class StoreTypeMASDTO
    {
        public int Id { get; set; }
        public string StoreTypeName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
    }
}

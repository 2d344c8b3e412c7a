/*
 * Maps a store to a store mapping id, a department and a sub-department, with audit fields;
 * IsActive and IsDeleted are separate flags.
 */
namespace CoreDomain
{
    public class StoreMappingMAPDTO
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public int StoreMappingId { get; set; }
        public int SubDepartmentId { get; set; }
        public int DepartmentId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}

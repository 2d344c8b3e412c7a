/*
 * Holds one unit master record: code, name, audit data, hospital, branch and entity ids, separate
 * active and deleted flags, and a row number.
 */
namespace CoreDomain
{
    public class UnitMASDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
        public int RowNumber { get; set; }
    }
}

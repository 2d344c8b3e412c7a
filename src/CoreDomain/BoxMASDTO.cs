/*
 * Describes a storage box placed by store, room, rack and row ids within a hospital and branch,
 * plus audit fields and active and deleted flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class BoxMASDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// BoxName fails Required when null, empty or whitespace. The int location ids below pass
        /// even when left at 0.
        /// </summary>
        [Required]
        public string BoxName { get; set; }
        [Required]
        public int StoreId { get; set; }
        [Required]
        public int RackId { get; set; }
        [Required]
        public int RoomId { get; set; }
        [Required]
        public int RowId { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// IsActive and IsDeleted are separate flags, so nothing here stops both being true at
        /// once.
        /// </summary>
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
    }
}

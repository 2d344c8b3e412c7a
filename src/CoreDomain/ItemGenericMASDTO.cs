/*
 * Describes a generic name and code per hospital and branch, with remarks, audit fields, active
 * and deleted flags and an entity id.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ItemGenericMASDTO
    {
        public int Id { get; set; }
        [Required]
        public string GenericName { get; set; }
        [Required]
        public string GenericCode { get; set; }
        /// <summary>
        /// Remarks is Required, so validation rejects a null, empty or whitespace remark just as it
        /// does for the name and code.
        /// </summary>
        [Required]
        public string Remarks { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
    }
}

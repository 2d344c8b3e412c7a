/*
 * Describes an HSN code with its name and an optional extra Code, per hospital and branch, plus
 * audit fields, active and deleted flags and an entity id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class HSNMASDTO
    {
        public int Id { get; set; }
        [Required]
        public string HSNCode { get; set; }
        [Required]
        public string HSNName { get; set; }
        /// <summary>
        /// Code has no Required attribute, unlike HSNCode and HSNName, so it may be null and still
        /// validate.
        /// </summary>
        public string Code { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
    }
}

/*
 * Describes a payment term: code, description, number of days and advance percentage, per hospital
 * and branch, with audit fields, flags, an entity id and a row number.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class PaymentTermsMASDTO
    {
        public int Id { get; set; }
        [Required]
        public string PaymentTermsCode { get; set; }
        [Required]
        public string PaymentTermsDesc { get; set; }
        [Required]
        public int NoofDays { get; set; }
        /// <summary>
        /// PercentageOfAdvance is a double, so a value such as 12.5 is kept. Required never rejects
        /// it, or NoofDays, even at 0.
        /// </summary>
        [Required]
        public double PercentageOfAdvance { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
        /// <summary>
        /// RowNumber carries no attribute, so validation ignores it.
        /// </summary>
        public int RowNumber { get; set; }
    }
}

/*
 * Plain data holder for an authorization rule: document type, category, two conditions, an amount
 * range, role, level, SLA and its type, scoped to a hospital and branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
   public class AuthorizeMASBO
    {
        public AuthorizeMASBO() { }
        public int Id { get; set; }
        [Required]
        public string DocType { get; set; }
        [Required]
        public int Category { get; set; }
        [Required]
        public string Condition { get; set; }
        [Required]
        public string Condition1 { get; set; }
        /// <summary>
        /// [Required] only rejects null, so on the int and decimal properties it never fails; an
        /// unset MinAmount simply stays 0.
        /// </summary>
        [Required]
        public decimal MinAmount { get; set; }
        [Required]
        public decimal MaxAmount { get; set; }
        [Required]
        public int RoleId { get; set; }
        [Required]
        public int Level { get; set; }
        [Required]
        public int SLA { get; set; }
        [Required]
        public string SLAType { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }

    }
}

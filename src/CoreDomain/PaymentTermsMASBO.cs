/*
 * Holds a payment term: its code and description, a day count and an advance percentage, scoped to
 * a hospital and a branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class PaymentTermsMASBO
    {
        #region "CoreMapping"
        public PaymentTermsMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string PaymentTermsCode{ get; set; }
        [Required]
        public string PaymentTermsDesc{ get; set; }
        [Required]
        public int NoofDays{ get; set; }
        /// <summary>
        /// A double with no range rule, so values below 0 or above 100 pass validation. NoofDays
        /// likewise accepts any integer.
        /// </summary>
        [Required]
        public double PercentageOfAdvance{ get; set; }
        [Required]
        public int HospitalId{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

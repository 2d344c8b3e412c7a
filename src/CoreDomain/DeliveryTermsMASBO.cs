/*
 * Data holder for delivery terms, a code and a description tied to a hospital and branch, with a
 * validation attribute on each field.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
   public class DeliveryTermsMASBO
    {
        public DeliveryTermsMASBO() { }
        public int Id { get; set; }
        [Required]

        public string  DeliTermsCode { get; set; }
        [Required]

        public string DeliTermsDesc { get; set; }
        [Required]

        public int HospitalId { get; set; }
        [Required]

        public int BranchId { get; set; }
    }
}

/*
 * Data holder for a delivery mode's code and description, scoped to a hospital and branch;
 * [Required] can fail only on the two strings, since ints are never null.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
   public class DeliveryModeMASBO
    {
        public DeliveryModeMASBO() { }
        public int Id { get; set; }
        [Required]
        public string DeliveryModeCode { get; set; }

        [Required]
        public string DeliveryModeDesc { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }
    }
}

/*
 * Holds a manufacturer's code, name, address, contact and bank details, scoped to a hospital and a
 * branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ManufactureMASBO
    {
        #region "CoreMapping"
        public ManufactureMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string Code{ get; set; }
        [Required]
        public string Name{ get; set; }
        [Required]
        public string Address{ get; set; }
        [Required]
        public string StreetName{ get; set; }
        [Required]
        public string Landmark{ get; set; }
        /// <summary>
        /// Country, City and State are stored as integer ids, not names. Required accepts 0 for
        /// each.
        /// </summary>
        [Required]
        public int Country{ get; set; }
        [Required]
        public int City{ get; set; }
        [Required]
        public int State{ get; set; }
        /// <summary>
        /// Pin is a string, which keeps leading zeros that a numeric type would drop.
        /// </summary>
        [Required]
        public string Pin{ get; set; }
        [Required]
        public string ContactPerson{ get; set; }
        [Required]
        public string ContactDesignation{ get; set; }
        [Required]
        public string Phone{ get; set; }
        /// <summary>
        /// Required only rejects blank text. Email, Phone, Web and IFSC are not checked for format.
        /// </summary>
        [Required]
        public string Email{ get; set; }
        [Required]
        public string Web{ get; set; }
        [Required]
        public string BankName{ get; set; }
        [Required]
        public string BankBranch{ get; set; }
        [Required]
        public string BankAcNo{ get; set; }
        [Required]
        public string IFSC{ get; set; }
        [Required]
        public string Note{ get; set; }
        [Required]
        public int HospitalId{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

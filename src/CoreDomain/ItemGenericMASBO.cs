/*
 * Holds a generic item name and code with free-text remarks, scoped to a hospital and a branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ItemGenericMASBO
    {
        #region "CoreMapping"
        public ItemGenericMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string GenericName{ get; set; }
        [Required]
        public string GenericCode{ get; set; }
        /// <summary>
        /// Even free-text Remarks is Required, so null, empty or whitespace-only text fails
        /// validation.
        /// </summary>
        [Required]
        public string Remarks{ get; set; }
        [Required]
        public int HospitalId{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

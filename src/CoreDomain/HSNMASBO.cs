/*
 * Holds an HSN code and its name, scoped to a hospital and a branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class HSNMASBO
    {
        #region "CoreMapping"
        public HSNMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string HSNCode{ get; set; }
        [Required]
        public string HSNName{ get; set; }
        /// <summary>
        /// Required on these ints accepts 0, so an unset scope passes validation.
        /// </summary>
        [Required]
        public int HospitalId{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

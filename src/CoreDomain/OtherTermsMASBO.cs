/*
 * Holds a code and description for an "other terms" entry, scoped to a hospital and a branch.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class OtherTermsMASBO
    {
        #region "CoreMapping"
        public OtherTermsMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string OtherTermDesc{ get; set; }
        [Required]
        public int HospitalId{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        /// <summary>
        /// The code is Required, so a blank string fails validation; uniqueness is not checked
        /// here.
        /// </summary>
        [Required]
        public string OtherTermCode{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

/*
 * Holds a document type entry tied to a form through FormId, with a soft-delete flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DocTypeMasterBO
    {
        #region "CoreMapping"
        public DocTypeMasterBO()
        {
        }

        /// <summary>
        /// Id has no Required attribute, so a default of 0 is accepted by validation.
        /// </summary>
        public int Id{ get; set; }
        [Required]
        public int DocType{ get; set; }
        [Required]
        public string DocName{ get; set; }
        [Required]
        public int FormId{ get; set; }
        [Required]
        public bool IsDelete{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

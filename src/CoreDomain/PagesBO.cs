/*
 * Holds a page entry with a name, module, priority, icon string and raw image bytes.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class PagesBO
    {
        #region "CoreMapping"
        public PagesBO()
        {
        }

        public int ID{ get; set; }
        [Required]
        public string Name{ get; set; }
        [Required]
        public int ModuleId{ get; set; }
        [Required]
        public int Priority{ get; set; }
        [Required]
        public string Icon{ get; set; }
        /// <summary>
        /// Required on a byte array rejects only null. An empty array passes.
        /// </summary>
        [Required]
        public byte[] Image{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

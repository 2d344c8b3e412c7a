/*
 * Associates one image file reference with a manufacturer id and carries a lazily created
 * ObjManufactureImagesMAS companion.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ManufactureImagesMASBO
    {
        #region "CoreMapping"
        public ManufactureImagesMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public int ManufactureId{ get; set; }
        [Required]
        public string ImageFile{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        /// <summary>
        /// A new ManufactureImagesMASDTO is made on the first read of ObjManufactureImagesMAS, so
        /// callers never see null. After a null assignment, the next read makes a fresh one.
        /// </summary>
        private ManufactureImagesMASDTO _objManufactureImagesMAS;
        public ManufactureImagesMASDTO ObjManufactureImagesMAS
        {
            get
            { 
                if (_objManufactureImagesMAS == null)
                {
                    _objManufactureImagesMAS = new ManufactureImagesMASDTO();
                }
                return _objManufactureImagesMAS;
            }
            set { _objManufactureImagesMAS = value; }
        }
        #endregion
    }
}

/*
 * Holds one link between a reference record and a terms entry, with the terms type and a status. A
 * related StockWOTermsTransTMDTO is created the first time it is read, so it is never null on a
 * get.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockWOTermsTransTMEntity
    {
        public StockWOTermsTransTMEntity() { }

        public int Id { get; set; }
        [Required]
        public int RefId { get; set; }
        [Required]
        public int TermsId { get; set; }
        [Required]
        public string TermsType { get; set; }
        [Required]
        public string Status { get; set; }

        private StockWOTermsTransTMDTO _objStockWOTermsTransTM = null;
        public StockWOTermsTransTMDTO ObjStockWOTermsTransTM
        {
            get
            {
                // On a first read, or after null has been assigned, a new empty DTO is stored and
                // returned; otherwise the existing instance comes back.
                if (_objStockWOTermsTransTM == null)
                {
                    _objStockWOTermsTransTM = new StockWOTermsTransTMDTO();                    
                }
                return _objStockWOTermsTransTM;
            }
            set
            {
                _objStockWOTermsTransTM = value;
            }
        }

    }

}

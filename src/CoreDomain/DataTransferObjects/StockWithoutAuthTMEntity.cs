/*
 * Holds one approval record for the without-auth flow: the approver, the time, the level, the
 * type, the AuthId and the status. A related StockWithoutAuthTMDTO is exposed through a lazily
 * created property.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockWithoutAuthTMEntity
    {
        public StockWithoutAuthTMEntity() { }

        public int Id { get; set; }
        [Required]
        public int RefId { get; set; }
        [Required]
        public int ApprovedBy { get; set; }
        [Required]
        public DateTime ApprovedAt { get; set; }
        [Required]
        public int ApprovedLevel { get; set; }
        [Required]
        public string Type { get; set; }
        [Required]
        public int AuthId { get; set; }
        [Required]
        public string Status { get; set; }

        private StockWithoutAuthTMDTO _objStockWithoutAuthTM = null;
        public StockWithoutAuthTMDTO ObjStockWithoutAuthTM
        {
            get
            {
                // The getter stores and returns a new empty DTO whenever the field is null, so
                // reads never yield null; repeated reads share one instance.
                if (_objStockWithoutAuthTM == null)
                {
                    _objStockWithoutAuthTM = new StockWithoutAuthTMDTO();
                }
                return _objStockWithoutAuthTM;
            }
            // Any value, including null, is stored as given; a stored null is replaced by a fresh
            // DTO on the next read.
            set
            {
                _objStockWithoutAuthTM = value;
            }
        }
    }

}

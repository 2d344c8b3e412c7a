/*
 * Holds one approval record for a stock-out: the approver, the time, the level, the type, the
 * AuthId and the status. A related StockOutAuthorizationTMDTO is exposed through a property that
 * creates it on demand.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockOutAuthorizationTMEntity
    {
        public StockOutAuthorizationTMEntity() { }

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

        private StockOutAuthorizationTMDTO _objStockOutAuthorizationTM = null;
        public StockOutAuthorizationTMDTO ObjStockOutAuthorizationTM
        {
            get
            {
                // Builds an empty DTO the first time the property is read, so the getter never
                // yields null; the same instance is returned until the setter replaces it.
                if (_objStockOutAuthorizationTM == null)
                {
                    _objStockOutAuthorizationTM = new StockOutAuthorizationTMDTO();
                }
                return _objStockOutAuthorizationTM;
            }
            // A null assignment is not kept for long: the next get sees null and creates a new
            // empty DTO.
            set
            {
                _objStockOutAuthorizationTM = value;
            }
        }
    }

}

/*
 * Holds one approval record for a stock movement: who approved it, when, at what level, its type
 * and its status. A related StockMovementAuthorizationTMDTO is reached through a lazily created
 * property.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockMovementAuthorizationTMEntity
    {
        public StockMovementAuthorizationTMEntity() { }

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
        
        private StockMovementAuthorizationTMDTO _objStockMovementAuthorizationTM = null;
        public StockMovementAuthorizationTMDTO ObjStockMovementAuthorizationTM
        {
            get
            {
                // The first read creates an empty DTO, so the getter never returns null and
                // callers can set its members at once; later reads return that same instance.
                if (_objStockMovementAuthorizationTM == null)
                {
                    _objStockMovementAuthorizationTM = new StockMovementAuthorizationTMDTO();
                }
                return _objStockMovementAuthorizationTM;
            }
            // Assigning null clears the field, and the next read builds a fresh empty DTO in its
            // place.
            set
            {
                _objStockMovementAuthorizationTM = value;
            }
        }

    }
    
}

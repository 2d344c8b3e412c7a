/*
 * Holds one stock document header: document identity, from and to stores, supplier, indent type,
 * status, authorization, cancel and close data, amounts, and hospital and branch ids. Unlike the
 * stock-in and stock-out headers, it has no DC, invoice, inward, payment or patient fields. A
 * related StockWOTransTMDTO is exposed through a property that creates it on demand.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockWOTransTMEntity
    {
        /// <summary>
        /// All properties start at their defaults, and the DTO field starts as null until the
        /// property is first read or set.
        /// </summary>
        public StockWOTransTMEntity() { }

        public int Id { get; set; }
        /// <summary>
        /// Required fails only for null, empty or whitespace strings. The int, bool, decimal and
        /// DateTime properties always pass it, because their defaults are not null.
        /// </summary>
        [Required]
        public string DocType { get; set; }
        [Required]
        public string DocNo { get; set; }
        [Required]
        public DateTime DocDate { get; set; }
        [Required]
        public int StoreId { get; set; }
        [Required]
        public int FromStore { get; set; }
        [Required]
        public int ToStore { get; set; }
        [Required]
        public int SupplierId { get; set; }
        [Required]
        public string IndentType { get; set; }
        [Required]
        public string Status { get; set; }
        [Required]
        public bool AuthorizedStatus { get; set; }
        [Required]
        public string CancelReason { get; set; }
        [Required]
        public bool Cancelled { get; set; }
        [Required]
        public int RefId { get; set; }
        [Required]
        public string RefNo { get; set; }
        [Required]
        public string Remarks { get; set; }
        [Required]
        public decimal SubDetailsAmount { get; set; }
        [Required]
        public decimal TaxAmount { get; set; }
        [Required]
        public decimal DiscountAmount { get; set; }
        [Required]
        public decimal Amount { get; set; }
        [Required]
        public string ClosedReason { get; set; }
        [Required]
        public bool Closed { get; set; }
        [Required]
        public string Subject { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }

        private StockWOTransTMDTO _objStockWOTransTM = null;
        public StockWOTransTMDTO ObjStockWOTransTM
        {
            get
            {
                // Creating the DTO on first access means callers can write ObjStockWOTransTM
                // members without a null check; the instance persists until the setter replaces
                // it.
                if (_objStockWOTransTM == null)
                {
                    _objStockWOTransTM = new StockWOTransTMDTO();
                }
                return _objStockWOTransTM;
            }
            // Setting null discards the current DTO, and the next get then returns a new empty
            // one.
            set
            {
                _objStockWOTransTM = value;
            }
        }

    }    
}

/*
 * Holds one stock-in document header as a flat set of auto-properties. These cover the document
 * number, type and date, the store, from-store and to-store, the supplier, the DC, invoice and
 * inward numbers and dates, status with cancel and close flags and reasons, amounts, and hospital,
 * branch and patient links. It has no behaviour: callers fill and read the properties directly.
 * The Required attributes take effect only where DataAnnotations validation is run on an instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain.DataTransferObjects
{
    public class StockInMasterTMEntity
    {
        /// <summary>
        /// The parameterless constructor leaves every property at its default: null strings, zero
        /// numbers, false flags and DateTime.MinValue dates.
        /// </summary>
        public StockInMasterTMEntity() { }

        /// <summary>
        /// Id is the only property without Required, so validation never checks it.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Required fails only on null, empty or whitespace strings. On the int, decimal, bool and
        /// DateTime properties below it cannot fail, because their defaults (0, false,
        /// DateTime.MinValue) are never null.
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
        public string DcNo { get; set; }
        [Required]
        public DateTime DcDate { get; set; }
        [Required]
        public string InvoiceNo { get; set; }
        [Required]
        public DateTime InvoiceDate { get; set; }
        [Required]
        public string InwardNo { get; set; }
        [Required]
        public DateTime InwardDate { get; set; }
        [Required]
        public string Type { get; set; }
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
        [Required]
        public string GrnPaymentType { get; set; }
        [Required]
        public decimal CrNoteAmt { get; set; }
        [Required]
        public decimal DueAmount { get; set; }
        [Required]
        public int PatientId { get; set; }
        [Required]
        public int VisitId { get; set; }
        [Required]
        public int TempPatientId { get; set; }
    }
}

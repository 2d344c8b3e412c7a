/*
 * Holds the header of a stock-in document: document type, number and dates, stores, supplier,
 * invoice and delivery references, status and approval flags, amount totals, hospital, patient and
 * entity ids, plus display values such as names and counts. It has no behaviour, so totals like
 * Amount, TaxAmount and NetAmount are stored exactly as assigned and never checked against the
 * detail lines.
 */
using System;

namespace CoreDomain
{
    public class StockInMasterTMDTO
    {
        public int Id { get; set; }
        public string DocType { get; set; }
        public string DocNo { get; set; }
        public DateTime DocDate { get; set; }
        public int StoreId { get; set; }
        /// <summary>
        /// FromStore/ToStore and FromStoreId/ToStoreId are separate properties, and nothing here
        /// keeps each pair equal.
        /// </summary>
        public int FromStore { get; set; }
        public int ToStore { get; set; }
        public int SupplierId { get; set; }
        public string DcNo { get; set; }
        public DateTime DcDate { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InwardNo { get; set; }
        public DateTime InwardDate { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// AuthorizedStatus, Cancelled and Closed are bools next to the free-text Status,
        /// CancelReason and ClosedReason strings, and no rule here links a flag to its text.
        /// </summary>
        public bool AuthorizedStatus { get; set; }
        public string CancelReason { get; set; }
        public bool Cancelled { get; set; }
        public int RefId { get; set; }
        public string RefNo { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string Remarks { get; set; }
        public decimal SubDetailsAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal Amount { get; set; }
        public string ClosedReason { get; set; }
        public bool Closed { get; set; }
        public string Subject { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public string GrnPaymentType { get; set; }
        public decimal CrNoteAmt { get; set; }
        public decimal DueAmount { get; set; }
        public int PatientId { get; set; }
        public int VisitId { get; set; }
        public int TempPatientId { get; set; }
        public bool IsActive { get; set; }
        public decimal TotalTransportCharges { get; set; }
        public decimal TotalServiceCharges { get; set; }
        public decimal TotalOtherCharges { get; set; }
        public decimal NetAmount { get; set; }
        public int EntityId { get; set; }
        public int TotalQty { get; set; }
        public int IsApproved { get; set; }
        public int EntityOperationId { get; set; }
        /// <summary>
        /// rowscount, RowNumber, SupplierName, ItemCout and the store names are extra values
        /// carried with the record; nothing in this class fills them.
        /// </summary>
        public int rowscount { get; set; }
        public int StockTransId { get; set; }
        public string SupplierName { get; set; }
        public int ItemCout { get; set; }
        public string FromStoreName { get; set; }
        public string ToStoreName { get; set; }
        public int FromStoreId { get; set; }
        public int ToStoreId { get; set; }
        public int ReturnStatus { get; set; }
        public int RowNumber { get; set; }
        public string RequestRefNo { get; set; }
        /// <summary>
        /// CreatedAtHR and DocDateHR are strings next to the DateTime values CreatedAt and DocDate,
        /// so their text is whatever the producer wrote.
        /// </summary>
        public string CreatedAtHR { get; set; }
        public string DocDateHR { get; set; }
    }
}

/*
 * Holds one WO transaction header row: document fields, stores, supplier, status and approval
 * flags, amount totals, hospital and branch ids, plus display values such as store and supplier
 * names, status names, stock-out code and counts. Unlike StockInMasterTMDTO, its DocDate,
 * CreatedAt1 and ModifiedAt1 are strings, so the date format is left to whoever fills them.
 */
namespace CoreDomain
{
    public class StockWOTransTMByEntityIdDTO
    {
        public int Id { get; set; }
        public string DocType { get; set; }
        public string DocNo { get; set; }
        public string DocDate { get; set; }
        public int StoreId { get; set; }
        public int FromStore { get; set; }
        public int ToStore { get; set; }
        public int SupplierId { get; set; }
        public string IndentType { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// AuthorizedStatus, Cancelled and Closed are plain bools, and no rule here ties them to
        /// Status or to the reason strings.
        /// </summary>
        public bool AuthorizedStatus { get; set; }
        public string CancelReason { get; set; }
        public bool Cancelled { get; set; }
        public int RefId { get; set; }
        public string RefNo { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedAt1 { get; set; }
        public int ModifiedBy { get; set; }
        public string ModifiedAt1 { get; set; }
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
        public bool IsActive { get; set; }
        public int rowscount { get; set; }
        public int StockTransId { get; set; }
        public int StockOutId { get; set; }
        public string StockOutCode { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// ItemCout, IssueQty, rowscount and RowNumber are carried values that nothing in this
        /// class sets or checks.
        /// </summary>
        public int ItemCout { get; set; }
        public string FromStoreName { get; set; }
        public string ToStoreName { get; set; }
        public int FromStoreId { get; set; }
        public int ToStoreId { get; set; }
        public string RequestStatusName { get; set; }
        public string POStatusName { get; set; }
        public int IssueQty { get; set; }
        public int RowNumber { get; set; }
        public int EntityId { get; set; }
    }
}

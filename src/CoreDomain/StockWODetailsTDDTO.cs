/*
 * Holds one item line of a WO document: quantities, rates, discount and tax figures, MRP, audit
 * and cancellation fields, HSN and tax ids, brand, model and size, plus header values such as
 * supplier, document number, terms text and reference counts. No logic runs here, so every amount
 * and count is stored exactly as assigned.
 */
using System;
namespace CoreDomain
{
    public class StockWODetailsTDDTO
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public int ItemId { get; set; }
        public int Qty { get; set; }
        public int FreeQty { get; set; }
        public int POQty { get; set; }
        /// <summary>
        /// PendingQty, AuthorizedQty, IssueQty and the Ref quantities are separate ints, and
        /// nothing here derives any of them from Qty or FreeQty.
        /// </summary>
        public int PendingQty { get; set; }
        public int AuthorizedQty { get; set; }
        public decimal AuthorizedAmount { get; set; }
        public int PackSizeId { get; set; }
        public decimal Rate { get; set; }
        public decimal UnitRate { get; set; }
        public decimal DiscountPer { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal PurchaseTax { get; set; }
        public decimal PurchaseTaxAmount { get; set; }
        public decimal SaleTax { get; set; }
        public decimal SaleTaxAmount { get; set; }
        public decimal LendingRate { get; set; }
        public decimal MRP { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string CancelReason { get; set; }
        public bool Cancelled { get; set; }
        public int HSNId { get; set; }
        public int TaxId { get; set; }
        public string WOName { get; set; }
        /// <summary>
        /// EffectiveTo and DocDate are non-nullable DateTime values, so they read DateTime.MinValue
        /// when unset.
        /// </summary>
        public DateTime EffectiveTo { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        public int Brand { get; set; }
        public int ModelNumber { get; set; }
        public int Size { get; set; }
        public int AutoRequestId { get; set; }
        public int IssueQty { get; set; }
        public int SupplierId { get; set; }
        public DateTime DocDate { get; set; }
        public string DocNo { get; set; }
        public string ItemName { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// PaymentTermsDesc and DeliTermsDesc are descriptive text only and are not checked against
        /// any terms id.
        /// </summary>
        public string PaymentTermsDesc { get; set; }
        public string DeliTermsDesc { get; set; }
        public int StockWOTransId { get; set; }
        public int RefCount { get; set; }
        public int RefQuantity { get; set; }
        public int RefFreeQuantity { get; set; }
        public int StoreId { get; set; }
    }
}

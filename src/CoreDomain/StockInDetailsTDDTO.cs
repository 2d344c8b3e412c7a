/*
 * Holds one item line of a stock-in document: RefId, quantities, batch and expiry, rates, discount
 * and tax figures, charges, audit fields and status flags. It has no logic, so amounts such as
 * DiscountAmount, PurchaseTaxAmount and TotalValue are stored as given and not derived from rate
 * and percentage.
 */
using System;

namespace CoreDomain
{
    public class StockInDetailsTDDTO
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public int ItemId { get; set; }
        /// <summary>
        /// Every quantity field is an int, so fractional quantities cannot be held, while rates and
        /// amounts are decimal.
        /// </summary>
        public int Qty { get; set; }
        public int FreeQty { get; set; }
        public int POQty { get; set; }
        public int PendingQty { get; set; }
        public int AuthorizedQty { get; set; }
        public decimal AuthorizedAmount { get; set; }
        public int PackSizeId { get; set; }
        public int LotNo { get; set; }
        public string BatchNo { get; set; }
        /// <summary>
        /// ExpiryDate is a non-nullable DateTime, so when it is not set it reads DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public decimal Rate { get; set; }
        public decimal DiscountPer { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal PurchaseTax { get; set; }
        public decimal PurchaseTaxAmount { get; set; }
        public decimal SaleTax { get; set; }
        public decimal SaleTaxAmount { get; set; }
        public decimal LendingRate { get; set; }
        public decimal UnitRate { get; set; }
        public decimal UnitMRP { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string CancelReason { get; set; }
        public bool Cancelled { get; set; }
        public int HSNId { get; set; }
        public int TaxId { get; set; }
        public int BillDtlId { get; set; }
        public int StockReasonId { get; set; }
        public bool IsActive { get; set; }
        public decimal OtherCharges { get; set; }
        public decimal ServiceCharges { get; set; }
        public decimal TransportCharges { get; set; }
        public decimal TotalValue { get; set; }
        public int RefBarCodeNo { get; set; }
        public int ActualQty { get; set; }
        public int Brand { get; set; }
        public int ModelNumber { get; set; }
        public int Size { get; set; }
        /// <summary>
        /// IsApproved is an int, not a bool, so nothing limits it to two states.
        /// </summary>
        public int IsApproved { get; set; }
    }
}

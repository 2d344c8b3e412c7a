/*
 * Holds one item entry of a rate contract mapping with no logic: RefId, item id, quantity, unit
 * rate, validity dates, MRP, tax, discount, audit data and status flags.
 */
using System;
namespace CoreDomain
{
    public class RateContractMappingMAPDTO
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public int ItemId { get; set; }
        public int Qty { get; set; }
        public decimal UnitRate { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, not DateTime, so nothing here checks their format or
        /// that one comes before the other.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public decimal MRP { get; set; }
        public decimal Tax { get; set; }
        public int TaxId { get; set; }
        public decimal Discount { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsValid { get; set; }
        public int SupplierId { get; set; }
    }
}

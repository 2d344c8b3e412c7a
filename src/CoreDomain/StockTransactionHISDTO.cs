/*
 * Records one stock movement: document type, number and date, lot, item, quantity, store, hospital
 * and branch, audit fields and an active flag.
 */
using System;
namespace CoreDomain
{
    public class StockTransactionHISDTO
    {
        public int Id { get; set; }
        public string DocType { get; set; }
        public string DocNo { get; set; }
        public DateTime DocDate { get; set; }
        public int LotNo { get; set; }
        public int ItemId { get; set; }
        public int Qty { get; set; }
        /// <summary>
        /// InOut is a free string, so this class does not fix which direction values are allowed.
        /// </summary>
        public string InOut { get; set; }
        public int StoreId { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}

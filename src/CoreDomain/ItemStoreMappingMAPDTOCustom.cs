/*
 * Flattens an item's store view for display: item and HSN codes, names, and sales and purchase
 * units with their names. It also holds prices and percentages, stock in, out and in hand, and a
 * rate-contract count.
 */
namespace CoreDomain
{
    public class ItemStoreMappingMAPDTOCustom
    {
        public string ItemCode { get; set; }
        public string HSNCode { get; set; }
        public int ReOrderLevel { get; set; }
        public decimal MRP { get; set; }
        public int PackSizeId { get; set; }
        public int HSNId { get; set; }
        public int SalesUnit { get; set; }
        public string SalesUnitName { get; set; }
        public int PurchaseUnit { get; set; }
        public string PurchaseUnitName { get; set; }
        /// <summary>
        /// These prices are decimals, unlike the doubles on the item master, so copying values
        /// between the two types needs an explicit conversion.
        /// </summary>
        public decimal SalesPrice { get; set; }
        public decimal PurchasePrice { get; set; }
        public int ItemId { get; set; }
        public string Itemname1 { get; set; }
        public int CategoryId { get; set; }
        public string ItemCategory1 { get; set; }
        public decimal UnitRate { get; set; }
        public int StockIn { get; set; }
        public decimal PurchasePercentage { get; set; }
        public decimal SalesPercentage { get; set; }
        public string PackSizename1 { get; set; }
        /// <summary>
        /// StockIn, StockOut and StockInHand are separate ints. Nothing here keeps StockInHand
        /// equal to StockIn minus StockOut.
        /// </summary>
        public int StockOut { get; set; }
        public int StockInHand { get; set; }
        public int ItemQuantity { get; set; }
        public int RateContractCount { get; set; }
        public string ItemProductId { get; set; }
    }
}

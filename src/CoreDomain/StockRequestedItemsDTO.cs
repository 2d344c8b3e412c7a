/*
 * Carries one requested item row that combines the request's document fields with item, category,
 * HSN and pack size details, stock and quantity figures, rates, batch and barcode, and unit,
 * brand, model and size ids with their names. Nothing here computes a quantity: RequestedQty,
 * RequiredQuantity, ReOrderLevel and StockInHand are stored as given.
 */
using System;
namespace CoreDomain
{
    public class StockRequestedItemsDTO
    {
        public int Id { get; set; }
        public string DocType { get; set; }
        public string DocNo { get; set; }
        public int ToStore { get; set; }
        public int CategoryId { get; set; }
        public string ItemCategory1 { get; set; }
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string Itemname1 { get; set; }
        public int HSNId { get; set; }
        public string HSNCode { get; set; }
        public string HSNName { get; set; }
        public int ItemQuantity { get; set; }
        public int PackSizeId { get; set; }
        public string PackSizename1 { get; set; }
        public int StockDetailsId { get; set; }
        public int RequestedQty { get; set; }
        public int RateContractCount { get; set; }
        public int ReOrderLevel { get; set; }
        public int RequiredQuantity { get; set; }
        /// <summary>
        /// StockInHand and StockInHand1 are two separate ints, and this class sets no rule between
        /// them.
        /// </summary>
        public int StockInHand { get; set; }
        public int StockInHand1 { get; set; }
        public decimal Rate { get; set; }
        public decimal UnitRate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string BatchNo { get; set; }
        public string BarCodeNo { get; set; }
        public int UOM { get; set; }
        public string UOMName { get; set; }
        /// <summary>
        /// Brand, ModelNumber and Size are each an int id paired with a separate Name string, and
        /// nothing keeps each pair in step.
        /// </summary>
        public int Brand { get; set; }
        public int ModelNumber { get; set; }
        public int Size { get; set; }
        public string BrandName { get; set; }
        public string ModelNumberName { get; set; }
        public string SizeName { get; set; }
    }
}

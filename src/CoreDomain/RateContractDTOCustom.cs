/*
 * A flat rate-contract listing row that pairs store and supplier ids with their names, an item
 * count, an active flag and a row number.
 */
namespace CoreDomain
{
    public class RateContractDTOCustom
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public int SupplierId { get; set; }
        public string StoreName { get; set; }
        public string SupplierName { get; set; }
        public int ItemCount { get; set; }
        public bool IsActive { get; set; }
        public int RowNumber { get; set; }
    }
}

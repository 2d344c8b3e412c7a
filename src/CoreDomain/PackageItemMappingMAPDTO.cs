/*
 * Lists one item within a package: item and category with their names, quantity and unit, MRP and
 * sales percentage, sales type, consumable flag and store, with audit fields and active and
 * deleted flags.
 */
namespace CoreDomain
{
    public class PackageItemMappingMAPDTO
    {
        public int Id { get; set; }
        public int PackageId { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Quantity is a string here, so it must be parsed before any count or price arithmetic.
        /// </summary>
        public string Quantity { get; set; }
        public int UOMId { get; set; }
        public string UOM { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public decimal MRP { get; set; }
        public decimal SalesPercentage { get; set; }
        public int SalesType { get; set; }
        public int IsConsumable { get; set; }
        public int StoreId { get; set; }
        public int EntityId { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Like the package type, this uses CreatedOn rather than CreatedAt.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
    }
}

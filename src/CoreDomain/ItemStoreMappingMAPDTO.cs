/*
 * Places an item of a category in a store down to room, rack, row and box, with a reorder level,
 * stock in hand and stock value. It is scoped to a hospital and branch and carries audit fields
 * and flags.
 */
namespace CoreDomain
{
    public class ItemStoreMappingMAPDTO
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public int ItemCategoryId { get; set; }
        public int ItemId { get; set; }
        public int RoomId { get; set; }
        public int RackId { get; set; }
        public int RowId { get; set; }
        public int BoxId { get; set; }
        public int ReOrderLevel { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// StockInHand is a whole-number count, while StockValue is a decimal amount. Nothing here
        /// keeps the two in step.
        /// </summary>
        public int StockInHand { get; set; }
        public decimal StockValue { get; set; }
        public int EntityId { get; set; }
    }
}

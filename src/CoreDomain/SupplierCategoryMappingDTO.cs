/*
 * Maps a supplier to an item category within an entity, with audit fields and separate active and
 * deleted flags; nothing here prevents duplicate pairs.
 */
using System;

namespace CoreDomain
{
    public class SupplierCategoryMappingDTO
    {
        public int Id { get; set; }
        public int SupplierId { get; set; }
        public int ItemCategoryId { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
    }
}

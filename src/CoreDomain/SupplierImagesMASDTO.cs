/*
 * Links one image file string to a supplier id, with audit fields and an active flag.
 */
using System;

namespace CoreDomain
{
    public class SupplierImagesMASDTO
    {
        public int Id { get; set; }
        public int SupplierId { get; set; }
        public string ImageFile { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}

/*
 * Holds one supplier tax name with an active flag and audit fields.
 */
using System;

namespace CoreDomain
{
    public class SupplierTaxMASDTO
    {
        public int Id { get; set; }
        public string SupplierTaxName { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
    }
}

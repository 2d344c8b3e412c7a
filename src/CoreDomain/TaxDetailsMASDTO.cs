/*
 * Holds a TaxDepId reference with an active flag and audit fields; it carries no tax rate of its
 * own.
 */
using System;

namespace CoreDomain
{
    public class TaxDetailsMASDTO
    {
        public int Id { get; set; }
        public int TaxDepId { get; set; }
        public bool IsActive { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}

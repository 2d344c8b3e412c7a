/*
 * Records one approval step against a RefId: approver, approval time and level, Type, AuthId and
 * Status, with audit fields and an active flag. ApprovedAt reads DateTime.MinValue when unset.
 */
using System;

namespace CoreDomain
{
    public class StockWithoutAuthTMDTO
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public int ApprovedBy { get; set; }
        public DateTime ApprovedAt { get; set; }
        public int ApprovedLevel { get; set; }
        public string Type { get; set; }
        public int AuthId { get; set; }
        public string Status { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}

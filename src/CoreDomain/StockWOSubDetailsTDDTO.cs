/*
 * Holds one sub-detail entry keyed by MasterId, DetailId and SubMasterId, with a percentage, an
 * amount and a Type string. Amount is stored as given and is not computed from Percentage.
 */
using System;
namespace CoreDomain
{
    public class StockWOSubDetailsTDDTO
    {
        public int Id { get; set; }
        public int MasterId { get; set; }
        public int DetailId { get; set; }
        public int SubMasterId { get; set; }
        public decimal Percentage { get; set; }
        public decimal Amount { get; set; }
        public string Type { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}

/*
 * Links a RefId to a TermsId, with TermsType and Status strings, audit fields and an active flag.
 */
using System;
namespace CoreDomain
{
    public class StockWOTermsTransTMDTO
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public int TermsId { get; set; }
        public string TermsType { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string Status { get; set; }
        public bool IsActive { get; set; }
    }
}

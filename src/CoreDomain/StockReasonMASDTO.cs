/*
 * Holds one stock reason master entry: code, name, remarks, active and deleted flags, audit data,
 * hospital, branch and entity ids, and a row number. IsActive and IsDeleted are separate bools
 * that nothing here keeps in step.
 */
using System;
namespace CoreDomain
{
    public class StockReasonMASDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string ReasonName { get; set; }
        public string Remarks { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int EntityId { get; set; }
        public int RowNumber { get; set; }
    }
}

/*
 * Records one approval step for a transaction of an entity: approver, level, status text and audit
 * fields.
 */
using System;

namespace CoreDomain
{
    public class EntityTransactionApprovalDTO
    {
        public int ID { get; set; }
        public int EntityID { get; set; }
        public long TransactionID { get; set; }
        public int ApproverID { get; set; }
        /// <summary>
        /// DateOfApproval is an int, not a DateTime like CreatedAt and ModifiedAt.
        /// </summary>
        public int DateOfApproval { get; set; }
        public string ApprovalStatus { get; set; }
        public short ApprovalLevel { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every property is a value type or an immutable
        /// string, so the copy can be changed without touching the source. The result is typed
        /// object and must be cast back.
        /// </summary>
        public object GetClone()
        {
            return MemberwiseClone();
        }
    }
}

/*
 * Validates an EntityTransactionApprovalDTO by requiring a nonzero EntityID and TransactionID and
 * a non-blank ApprovalStatus.
 */
using CoreDomain;

namespace CoreRules
{
    public static class EntityTransactionApprovalRules
    {
        public static bool IsValid(EntityTransactionApprovalDTO objEntityTransactionApproval, out string message)
        {
            message = string.Empty;
            // Checks run in order and stop at the first failure; a status of only spaces fails,
            // but the status text is not matched against any set of values.
            if (objEntityTransactionApproval.EntityID == 0)
                message = "EntityID is required";
            else if (objEntityTransactionApproval.TransactionID == 0)
                message = "TransactionID is required";
            else if (string.IsNullOrWhiteSpace(objEntityTransactionApproval.ApprovalStatus))
                message = "ApprovalStatus is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a StockReasonMASDTO by requiring a non-blank ReasonName and a nonzero HospitalId and
 * BranchId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockReasonMASRules
    {
        public static bool IsValid(StockReasonMASDTO objStockReasonMAS, out string message)
        {
            message = string.Empty;
            // The checks stop at the first failure, so HospitalId 0 hides a zero BranchId.
            if (string.IsNullOrWhiteSpace(objStockReasonMAS.ReasonName))
                message = "ReasonName is required";
            else if (objStockReasonMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objStockReasonMAS.BranchId == 0)
                message = "BranchId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a StockOutSubDetailsTDDTO by requiring a nonzero MasterId and DetailId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockOutSubDetailsTDRules
    {
        public static bool IsValid(StockOutSubDetailsTDDTO objStockOutSubDetailsTD, out string message)
        {
            message = string.Empty;
            // MasterId is checked first, so it alone is named when both are 0.
            if (objStockOutSubDetailsTD.MasterId == 0)
                message = "MasterId is required";
            else if (objStockOutSubDetailsTD.DetailId == 0)
                message = "DetailId is required";
            return message.Length == 0;
        }
    }
}

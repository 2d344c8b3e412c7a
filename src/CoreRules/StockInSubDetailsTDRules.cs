/*
 * Validates a StockInSubDetailsTDDTO by requiring a nonzero MasterId and DetailId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockInSubDetailsTDRules
    {
        public static bool IsValid(StockInSubDetailsTDDTO objStockInSubDetailsTD, out string message)
        {
            message = string.Empty;
            // MasterId is checked first, and the first zero field found sets message.
            if (objStockInSubDetailsTD.MasterId == 0)
                message = "MasterId is required";
            else if (objStockInSubDetailsTD.DetailId == 0)
                message = "DetailId is required";
            return message.Length == 0;
        }
    }
}

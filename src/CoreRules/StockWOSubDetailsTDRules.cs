/*
 * Validates a StockWOSubDetailsTDDTO by requiring a nonzero MasterId and DetailId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockWOSubDetailsTDRules
    {
        public static bool IsValid(StockWOSubDetailsTDDTO objStockWOSubDetailsTD, out string message)
        {
            message = string.Empty;
            // MasterId is checked first, and the first zero field found sets message.
            if (objStockWOSubDetailsTD.MasterId == 0)
                message = "MasterId is required";
            else if (objStockWOSubDetailsTD.DetailId == 0)
                message = "DetailId is required";
            return message.Length == 0;
        }
    }
}

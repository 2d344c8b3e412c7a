/*
 * Validates a StockOutDetailsTDDTO by requiring a nonzero RefId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockOutDetailsTDRules
    {
        public static bool IsValid(StockOutDetailsTDDTO objStockOutDetailsTD, out string message)
        {
            message = string.Empty;
            // When both IDs are 0, only RefId is reported.
            if (objStockOutDetailsTD.RefId == 0)
                message = "RefId is required";
            else if (objStockOutDetailsTD.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

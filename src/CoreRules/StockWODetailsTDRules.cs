/*
 * Validates a StockWODetailsTDDTO by requiring a nonzero RefId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockWODetailsTDRules
    {
        public static bool IsValid(StockWODetailsTDDTO objStockWODetailsTD, out string message)
        {
            message = string.Empty;
            // RefId is checked first, so it alone is reported when both are 0.
            if (objStockWODetailsTD.RefId == 0)
                message = "RefId is required";
            else if (objStockWODetailsTD.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

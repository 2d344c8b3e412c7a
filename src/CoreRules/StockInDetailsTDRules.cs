/*
 * Validates a StockInDetailsTDDTO by requiring a nonzero RefId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockInDetailsTDRules
    {
        public static bool IsValid(StockInDetailsTDDTO objStockInDetailsTD, out string message)
        {
            message = string.Empty;
            // RefId is checked first, so it alone is reported when both are 0.
            if (objStockInDetailsTD.RefId == 0)
                message = "RefId is required";
            else if (objStockInDetailsTD.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

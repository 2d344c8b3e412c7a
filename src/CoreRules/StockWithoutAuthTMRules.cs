/*
 * Validates a StockWithoutAuthTMDTO by requiring a nonzero RefId and a non-blank Type.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockWithoutAuthTMRules
    {
        public static bool IsValid(StockWithoutAuthTMDTO objStockWithoutAuthTM, out string message)
        {
            message = string.Empty;
            // RefId is checked first, and Type is only checked for blankness.
            if (objStockWithoutAuthTM.RefId == 0)
                message = "RefId is required";
            else if (string.IsNullOrWhiteSpace(objStockWithoutAuthTM.Type))
                message = "Type is required";
            return message.Length == 0;
        }
    }
}

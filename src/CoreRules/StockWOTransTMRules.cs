/*
 * Validates a StockWOTransTMDTO by requiring only a DocType that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockWOTransTMRules
    {
        public static bool IsValid(StockWOTransTMDTO objStockWOTransTM, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objStockWOTransTM.DocType))
                message = "DocType is required";
            return message.Length == 0;
        }
    }
}

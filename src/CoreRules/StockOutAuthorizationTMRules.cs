/*
 * Validates a StockOutAuthorizationTMDTO by requiring a nonzero RefId and a non-blank Type.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockOutAuthorizationTMRules
    {
        public static bool IsValid(StockOutAuthorizationTMDTO objStockOutAuthorizationTM, out string message)
        {
            message = string.Empty;
            if (objStockOutAuthorizationTM.RefId == 0)
                message = "RefId is required";
            else if (string.IsNullOrWhiteSpace(objStockOutAuthorizationTM.Type))
                message = "Type is required";
            // Returns true only when message stayed empty through both checks.
            return message.Length == 0;
        }
    }
}

/*
 * Validates a StockMovementAuthorizationTMDTO by requiring a nonzero RefId and a non-blank Type.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockMovementAuthorizationTMRules
    {
        public static bool IsValid(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM, out string message)
        {
            message = string.Empty;
            // Type is only checked for blankness, so any non-blank text passes.
            if (objStockMovementAuthorizationTM.RefId == 0)
                message = "RefId is required";
            else if (string.IsNullOrWhiteSpace(objStockMovementAuthorizationTM.Type))
                message = "Type is required";
            return message.Length == 0;
        }
    }
}

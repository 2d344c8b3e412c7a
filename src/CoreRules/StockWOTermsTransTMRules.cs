/*
 * Validates a StockWOTermsTransTMDTO by requiring a nonzero RefId and TermsId and a non-blank
 * TermsType.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockWOTermsTransTMRules
    {
        public static bool IsValid(StockWOTermsTransTMDTO objStockWOTermsTransTM, out string message)
        {
            message = string.Empty;
            // Checks run RefId, TermsId, TermsType in that order, and the first failure sets
            // message.
            if (objStockWOTermsTransTM.RefId == 0)
                message = "RefId is required";
            else if (objStockWOTermsTransTM.TermsId == 0)
                message = "TermsId is required";
            else if (string.IsNullOrWhiteSpace(objStockWOTermsTransTM.TermsType))
                message = "TermsType is required";
            return message.Length == 0;
        }
    }
}

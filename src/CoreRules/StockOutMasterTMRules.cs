/*
 * Validates a StockOutMasterTMDTO by requiring a non-blank DocType and a nonzero StoreId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockOutMasterTMRules
    {
        public static bool IsValid(StockOutMasterTMDTO objStockOutMasterTM, out string message)
        {
            message = string.Empty;
            // DocType is checked before StoreId, and the first failure is the only one reported.
            if (string.IsNullOrWhiteSpace(objStockOutMasterTM.DocType))
                message = "DocType is required";
            else if (objStockOutMasterTM.StoreId == 0)
                message = "StoreId is required";
            return message.Length == 0;
        }
    }
}

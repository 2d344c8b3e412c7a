/*
 * Validates a StockInMasterTMDTO by requiring a non-blank DocType and a nonzero StoreId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockInMasterTMRules
    {
        public static bool IsValid(StockInMasterTMDTO objStockInMasterTM, out string message)
        {
            message = string.Empty;
            // DocType is a string here and is only checked for blankness.
            if (string.IsNullOrWhiteSpace(objStockInMasterTM.DocType))
                message = "DocType is required";
            else if (objStockInMasterTM.StoreId == 0)
                message = "StoreId is required";
            return message.Length == 0;
        }
    }
}

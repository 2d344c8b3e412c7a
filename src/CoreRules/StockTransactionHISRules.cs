/*
 * Validates a StockTransactionHISDTO by requiring a non-blank DocType and InOut and a nonzero
 * ItemId and StoreId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StockTransactionHISRules
    {
        public static bool IsValid(StockTransactionHISDTO objStockTransactionHIS, out string message)
        {
            message = string.Empty;
            // The order is DocType, ItemId, StoreId, InOut; InOut is only checked for blankness,
            // so any non-blank text passes.
            if (string.IsNullOrWhiteSpace(objStockTransactionHIS.DocType))
                message = "DocType is required";
            else if (objStockTransactionHIS.ItemId == 0)
                message = "ItemId is required";
            else if (objStockTransactionHIS.StoreId == 0)
                message = "StoreId is required";
            else if (string.IsNullOrWhiteSpace(objStockTransactionHIS.InOut))
                message = "InOut is required";
            return message.Length == 0;
        }
    }
}

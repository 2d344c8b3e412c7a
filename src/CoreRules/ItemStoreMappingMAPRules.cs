/*
 * Validates an ItemStoreMappingMAPDTO by requiring a nonzero StoreId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ItemStoreMappingMAPRules
    {
        public static bool IsValid(ItemStoreMappingMAPDTO objItemStoreMappingMAP, out string message)
        {
            message = string.Empty;
            // StoreId is checked before ItemId, so only StoreId is reported when both are 0.
            if (objItemStoreMappingMAP.StoreId == 0)
                message = "StoreId is required";
            else if (objItemStoreMappingMAP.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

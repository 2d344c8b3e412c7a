/*
 * Validates a StoreCategoryMappingDTO by requiring a nonzero StoreId and ItemCategoryId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StoreCategoryMappingRules
    {
        public static bool IsValid(StoreCategoryMappingDTO objStoreCategoryMapping, out string message)
        {
            message = string.Empty;
            // StoreId is checked first, so it alone is named when both IDs are 0.
            if (objStoreCategoryMapping.StoreId == 0)
                message = "StoreId is required";
            else if (objStoreCategoryMapping.ItemCategoryId == 0)
                message = "ItemCategoryId is required";
            return message.Length == 0;
        }
    }
}

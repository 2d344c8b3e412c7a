/*
 * Validates a SupplierCategoryMappingDTO by requiring a nonzero SupplierId and ItemCategoryId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierCategoryMappingRules
    {
        public static bool IsValid(SupplierCategoryMappingDTO objSupplierCategoryMapping, out string message)
        {
            message = string.Empty;
            // SupplierId is checked first, so it alone is named when both IDs are 0.
            if (objSupplierCategoryMapping.SupplierId == 0)
                message = "SupplierId is required";
            else if (objSupplierCategoryMapping.ItemCategoryId == 0)
                message = "ItemCategoryId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a SupplierCategoryMASDTO by requiring a SupplierCatName that is not null, empty or
 * whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierCategoryMASRules
    {
        public static bool IsValid(SupplierCategoryMASDTO objSupplierCategoryMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objSupplierCategoryMAS.SupplierCatName))
                message = "SupplierCatName is required";
            return message.Length == 0;
        }
    }
}

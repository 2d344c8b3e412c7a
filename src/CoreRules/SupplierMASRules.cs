/*
 * Validates a supplier DTO and reports only the first failure: a blank Name is checked before a
 * zero SupplierCategory, and an empty message means it passed.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierMASRules
    {
        public static bool IsValid(SupplierMASDTO objSupplierMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objSupplierMAS.Name))
                message = "Name is required";
            else if (objSupplierMAS.SupplierCategory == 0)
                message = "SupplierCategory is required";
            return message.Length == 0;
        }
    }
}

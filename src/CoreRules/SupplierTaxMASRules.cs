/*
 * Validates a supplier tax DTO, which fails with a message only when SupplierTaxName is null,
 * empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierTaxMASRules
    {
        public static bool IsValid(SupplierTaxMASDTO objSupplierTaxMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objSupplierTaxMAS.SupplierTaxName))
                message = "SupplierTaxName is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a tax DTO and stops at the first failure: TaxCode is checked before TaxName, and each
 * fails when null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class TaxMASRules
    {
        public static bool IsValid(TaxMASDTO objTaxMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objTaxMAS.TaxCode))
                message = "TaxCode is required";
            else if (string.IsNullOrWhiteSpace(objTaxMAS.TaxName))
                message = "TaxName is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a tax details DTO, where a TaxDepId of zero counts as missing and fails with a
 * message.
 */
using CoreDomain;

namespace CoreRules
{
    public static class TaxDetailsMASRules
    {
        public static bool IsValid(TaxDetailsMASDTO objTaxDetailsMAS, out string message)
        {
            message = string.Empty;
            if (objTaxDetailsMAS.TaxDepId == 0)
                message = "TaxDepId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates an HSNTaxLinkMASDTO by requiring a nonzero HSNId and TaxId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class HSNTaxLinkMASRules
    {
        public static bool IsValid(HSNTaxLinkMASDTO objHSNTaxLinkMAS, out string message)
        {
            message = string.Empty;
            if (objHSNTaxLinkMAS.HSNId == 0)
                message = "HSNId is required";
            else if (objHSNTaxLinkMAS.TaxId == 0)
                message = "TaxId is required";
            // False means message names the first of the two IDs found to be 0.
            return message.Length == 0;
        }
    }
}

/*
 * Validates a DeliveryTermsMASDTO in the same way: DeliTermsCode and DeliTermsDesc must be
 * non-blank, then HospitalId and BranchId non-zero.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DeliveryTermsMASRules
    {
        public static bool IsValid(DeliveryTermsMASDTO objDeliveryTermsMAS, out string message)
        {
            message = string.Empty;
            // IsNullOrWhiteSpace rejects null, empty and space-only text, so a code of "  " fails
            // with "DeliTermsCode is required".
            if (string.IsNullOrWhiteSpace(objDeliveryTermsMAS.DeliTermsCode))
                message = "DeliTermsCode is required";
            else if (string.IsNullOrWhiteSpace(objDeliveryTermsMAS.DeliTermsDesc))
                message = "DeliTermsDesc is required";
            else if (objDeliveryTermsMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objDeliveryTermsMAS.BranchId == 0)
                message = "BranchId is required";
            return message.Length == 0;
        }
    }
}

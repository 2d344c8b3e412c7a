/*
 * Validates a PaymentTermsMASDTO by requiring a non-blank PaymentTermsCode and PaymentTermsDesc
 * and a nonzero HospitalId and BranchId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class PaymentTermsMASRules
    {
        public static bool IsValid(PaymentTermsMASDTO objPaymentTermsMAS, out string message)
        {
            message = string.Empty;
            // The chain stops at the first failure, so a record that is valid except for BranchId
            // 0 returns false with "BranchId is required".
            if (string.IsNullOrWhiteSpace(objPaymentTermsMAS.PaymentTermsCode))
                message = "PaymentTermsCode is required";
            else if (string.IsNullOrWhiteSpace(objPaymentTermsMAS.PaymentTermsDesc))
                message = "PaymentTermsDesc is required";
            else if (objPaymentTermsMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objPaymentTermsMAS.BranchId == 0)
                message = "BranchId is required";
            return message.Length == 0;
        }
    }
}

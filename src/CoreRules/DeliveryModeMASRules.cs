/*
 * Validates a DeliveryModeMASDTO: the code and description must be non-blank and HospitalId and
 * BranchId non-zero, checked in that order.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DeliveryModeMASRules
    {
        public static bool IsValid(DeliveryModeMASDTO objDeliveryModeMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objDeliveryModeMAS.DeliveryModeCode))
                message = "DeliveryModeCode is required";
            else if (string.IsNullOrWhiteSpace(objDeliveryModeMAS.DeliveryModeDesc))
                message = "DeliveryModeDesc is required";
            else if (objDeliveryModeMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objDeliveryModeMAS.BranchId == 0)
                message = "BranchId is required";
            // Negative ids pass, because only zero is rejected; the result is true exactly when no
            // check set a message.
            return message.Length == 0;
        }
    }
}

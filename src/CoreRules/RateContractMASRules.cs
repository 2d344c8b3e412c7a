/*
 * Validates a RateContractDTO by requiring a nonzero StoreId and SupplierId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RateContractMASRules
    {
        public static bool IsValid(RateContractDTO objRateContract, out string message)
        {
            message = string.Empty;
            // When both are 0, message names only StoreId.
            if (objRateContract.StoreId == 0)
                message = "StoreId is required";
            else if (objRateContract.SupplierId == 0)
                message = "SupplierId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a RateContractMappingMAPDTO by requiring a nonzero RefId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RateContractMappingMAPRules
    {
        public static bool IsValid(RateContractMappingMAPDTO objRateContractMappingMAP, out string message)
        {
            message = string.Empty;
            // RefId is checked first, and only the first zero field is reported.
            if (objRateContractMappingMAP.RefId == 0)
                message = "RefId is required";
            else if (objRateContractMappingMAP.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

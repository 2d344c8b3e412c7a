/*
 * Validates an ItemGenericMASDTO by requiring a non-blank GenericName, GenericCode and Remarks and
 * a nonzero HospitalId and BranchId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ItemGenericMASRules
    {
        public static bool IsValid(ItemGenericMASDTO objItemGenericMAS, out string message)
        {
            message = string.Empty;
            // The five checks run in a fixed order and the first failure ends the chain, so blank
            // Remarks with BranchId 0 reports only Remarks; the DTO is read directly, so it must
            // not be null.
            if (string.IsNullOrWhiteSpace(objItemGenericMAS.GenericName))
                message = "GenericName is required";
            else if (string.IsNullOrWhiteSpace(objItemGenericMAS.GenericCode))
                message = "GenericCode is required";
            else if (string.IsNullOrWhiteSpace(objItemGenericMAS.Remarks))
                message = "Remarks is required";
            else if (objItemGenericMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objItemGenericMAS.BranchId == 0)
                message = "BranchId is required";
            return message.Length == 0;
        }
    }
}

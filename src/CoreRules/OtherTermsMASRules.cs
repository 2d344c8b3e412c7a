/*
 * Validates an OtherTermsMASDTO by requiring a non-blank OtherTermCode and OtherTermDesc and a
 * nonzero HospitalId and BranchId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class OtherTermsMASRules
    {
        public static bool IsValid(OtherTermsMASDTO objOtherTermsMAS, out string message)
        {
            message = string.Empty;
            // Text fields are checked before the IDs, so a record with a blank code and HospitalId
            // 0 reports only OtherTermCode.
            if (string.IsNullOrWhiteSpace(objOtherTermsMAS.OtherTermCode))
                message = "OtherTermCode is required";
            else if (string.IsNullOrWhiteSpace(objOtherTermsMAS.OtherTermDesc))
                message = "OtherTermDesc is required";
            else if (objOtherTermsMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objOtherTermsMAS.BranchId == 0)
                message = "BranchId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates an HSNMASDTO by requiring HSNCode and then HSNName to be non-blank.
 */
using CoreDomain;

namespace CoreRules
{
    public static class HSNMASRules
    {
        public static bool IsValid(HSNMASDTO objHSNMAS, out string message)
        {
            message = string.Empty;
            // The code's format is not checked, only that it is not null, empty or whitespace.
            if (string.IsNullOrWhiteSpace(objHSNMAS.HSNCode))
                message = "HSNCode is required";
            else if (string.IsNullOrWhiteSpace(objHSNMAS.HSNName))
                message = "HSNName is required";
            return message.Length == 0;
        }
    }
}

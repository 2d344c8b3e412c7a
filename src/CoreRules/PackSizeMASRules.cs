/*
 * Validates a PackSizeMASDTO by requiring a Name that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class PackSizeMASRules
    {
        public static bool IsValid(PackSizeMASDTO objPackSizeMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objPackSizeMAS.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

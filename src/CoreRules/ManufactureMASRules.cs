/*
 * Validates a ManufactureMASDTO by requiring a non-blank Code and Name, with Code checked first.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ManufactureMASRules
    {
        public static bool IsValid(ManufactureMASDTO objManufactureMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objManufactureMAS.Code))
                message = "Code is required";
            else if (string.IsNullOrWhiteSpace(objManufactureMAS.Name))
                message = "Name is required";
            // Returns true only if message is still empty after both checks.
            return message.Length == 0;
        }
    }
}

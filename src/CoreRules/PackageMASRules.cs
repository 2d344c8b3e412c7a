/*
 * Validates a PackageItemMASDTO by requiring a non-blank PackageName, and returns any failure in
 * message.
 */
using CoreDomain;

namespace CoreRules
{
    public static class PackageMASRules
    {
        public static bool IsValid(PackageItemMASDTO objPackageMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objPackageMAS.PackageName))
                message = "PackageName is required";
            return message.Length == 0;
        }
    }
}

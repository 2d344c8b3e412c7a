/*
 * Validates a PackageItemMappingMAPDTO by requiring a nonzero PackageId and ItemId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class PackageItemMappingMAPRules
    {
        public static bool IsValid(PackageItemMappingMAPDTO objPackageItemMappingMAP, out string message)
        {
            message = string.Empty;
            // PackageId is checked first, so when both are 0 only PackageId is named.
            if (objPackageItemMappingMAP.PackageId == 0)
                message = "PackageId is required";
            else if (objPackageItemMappingMAP.ItemId == 0)
                message = "ItemId is required";
            return message.Length == 0;
        }
    }
}

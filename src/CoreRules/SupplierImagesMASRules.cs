/*
 * Validates a SupplierImagesMASDTO by requiring a nonzero SupplierId and a non-blank ImageFile.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierImagesMASRules
    {
        public static bool IsValid(SupplierImagesMASDTO objSupplierImagesMAS, out string message)
        {
            message = string.Empty;
            // ImageFile is checked only for blankness, and SupplierId 0 is reported before it.
            if (objSupplierImagesMAS.SupplierId == 0)
                message = "SupplierId is required";
            else if (string.IsNullOrWhiteSpace(objSupplierImagesMAS.ImageFile))
                message = "ImageFile is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a ProductImagesMASDTO by requiring a nonzero ItemId and a non-blank ImageFile.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ProductImagesMASRules
    {
        public static bool IsValid(ProductImagesMASDTO objProductImagesMAS, out string message)
        {
            message = string.Empty;
            if (objProductImagesMAS.ItemId == 0)
                message = "ItemId is required";
            else if (string.IsNullOrWhiteSpace(objProductImagesMAS.ImageFile))
                message = "ImageFile is required";
            // An empty message means both fields passed.
            return message.Length == 0;
        }
    }
}

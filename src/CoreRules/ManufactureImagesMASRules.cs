/*
 * Validates a ManufactureImagesMASDTO by requiring a nonzero ManufactureId and a non-blank
 * ImageFile.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ManufactureImagesMASRules
    {
        public static bool IsValid(ManufactureImagesMASDTO objManufactureImagesMAS, out string message)
        {
            message = string.Empty;
            // ImageFile is checked only for blankness; the file itself is not looked at.
            if (objManufactureImagesMAS.ManufactureId == 0)
                message = "ManufactureId is required";
            else if (string.IsNullOrWhiteSpace(objManufactureImagesMAS.ImageFile))
                message = "ImageFile is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a ProductTypeMASDTO by requiring a Name that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ProductTypeMASRules
    {
        public static bool IsValid(ProductTypeMASDTO objProductTypeMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objProductTypeMAS.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

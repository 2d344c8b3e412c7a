/*
 * Validates an ItemMASDTO by requiring a Name that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ItemMASRules
    {
        public static bool IsValid(ItemMASDTO objItemMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objItemMAS.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

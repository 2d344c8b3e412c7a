/*
 * Validates a sub menu: Name must be non-blank, then MenuId must be non-null and nonzero; only the
 * first failure's message comes back.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SubMenuRules
    {
        public static bool IsValid(SubMenuDTO objSubMenu, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objSubMenu.Name))
                message = "Name is required";
            else if ((objSubMenu.MenuId ?? 0) == 0)
                message = "MenuId is required";
            return message.Length == 0;
        }
    }
}

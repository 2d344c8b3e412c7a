/*
 * Validates a MenuDTO by requiring a non-blank Name and a nonzero EntityId and PageId, in that
 * order.
 */
using CoreDomain;

namespace CoreRules
{
    public static class MenuRules
    {
        public static bool IsValid(MenuDTO objMenu, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objMenu.Name))
                message = "Name is required";
            else if (objMenu.EntityId == 0)
                message = "EntityId is required";
            else if (objMenu.PageId == 0)
                message = "PageId is required";
            // Message holds the first failure only.
            return message.Length == 0;
        }
    }
}

/*
 * Validates a PagesDTO by requiring a non-blank Name and a nonzero ModuleId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class PagesRules
    {
        public static bool IsValid(PagesDTO objPages, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objPages.Name))
                message = "Name is required";
            else if (objPages.ModuleId == 0)
                message = "ModuleId is required";
            // Returns false with the first failure in message.
            return message.Length == 0;
        }
    }
}

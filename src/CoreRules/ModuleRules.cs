/*
 * Validates a ModuleDTO by requiring a ModuleName that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ModuleRules
    {
        public static bool IsValid(ModuleDTO objModule, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objModule.ModuleName))
                message = "ModuleName is required";
            return message.Length == 0;
        }
    }
}

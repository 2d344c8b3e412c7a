/*
 * Validates a RoleDTO by requiring a Name that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RoleRules
    {
        public static bool IsValid(RoleDTO objRole, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objRole.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

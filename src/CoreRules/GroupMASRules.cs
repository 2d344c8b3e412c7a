/*
 * Validates a GroupMASDTO by requiring a non-blank Name and a nonzero ParentId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class GroupMASRules
    {
        public static bool IsValid(GroupMASDTO objGroupMAS, out string message)
        {
            message = string.Empty;
            // Validation fails for any ParentId of 0, even when Name is set.
            if (string.IsNullOrWhiteSpace(objGroupMAS.Name))
                message = "Name is required";
            else if (objGroupMAS.ParentId == 0)
                message = "ParentId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a SubGroupMASDTO by requiring a non-blank Name and a nonzero GroupId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SubGroupMASRules
    {
        public static bool IsValid(SubGroupMASDTO objSubGroupMAS, out string message)
        {
            message = string.Empty;
            // Name is checked before GroupId, and only the first failure is reported.
            if (string.IsNullOrWhiteSpace(objSubGroupMAS.Name))
                message = "Name is required";
            else if (objSubGroupMAS.GroupId == 0)
                message = "GroupId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates an ItemConfigurationDTO by requiring a nonzero ICTypeId and a non-blank Name.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ItemConfigurationRules
    {
        public static bool IsValid(ItemConfigurationDTO objItemConfiguration, out string message)
        {
            message = string.Empty;
            // ICTypeId is checked first, so a record missing both reports only ICTypeId.
            if (objItemConfiguration.ICTypeId == 0)
                message = "ICTypeId is required";
            else if (string.IsNullOrWhiteSpace(objItemConfiguration.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

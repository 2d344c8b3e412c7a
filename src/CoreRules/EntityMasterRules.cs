/*
 * Validates an EntityMasterDTO: Name must be non-blank and ModuleId nonzero, and the first failure
 * comes back in message.
 */
using CoreDomain;

namespace CoreRules
{
    public static class EntityMasterRules
    {
        public static bool IsValid(EntityMasterDTO objEntityMaster, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objEntityMaster.Name))
                message = "Name is required";
            else if (objEntityMaster.ModuleId == 0)
                message = "ModuleId is required";
            // An empty message means every check passed.
            return message.Length == 0;
        }
    }
}

/*
 * Validates a DeptRoleMenuMappingDTO by requiring a nonzero DeptRoleID, MenuID and ModuleID,
 * checked in that order.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DeptRoleMenuMappingRules
    {
        public static bool IsValid(DeptRoleMenuMappingDTO objDeptRoleMenuMapping, out string message)
        {
            message = string.Empty;
            if (objDeptRoleMenuMapping.DeptRoleID == 0)
                message = "DeptRoleID is required";
            else if (objDeptRoleMenuMapping.MenuID == 0)
                message = "MenuID is required";
            else if (objDeptRoleMenuMapping.ModuleID == 0)
                message = "ModuleID is required";
            // Returns true only when no check set a message; on failure, message names the first
            // zero field found.
            return message.Length == 0;
        }
    }
}

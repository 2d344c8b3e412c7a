/*
 * Validates a DeptRoleMappingDTO by requiring a nonzero DepartmentID and RoleID and a non-blank
 * Description, checked in that order.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DeptRoleMappingRules
    {
        public static bool IsValid(DeptRoleMappingDTO objDeptRoleMapping, out string message)
        {
            message = string.Empty;
            // The else-if chain stops at the first failure, so a mapping missing both IDs reports
            // only DepartmentID.
            if (objDeptRoleMapping.DepartmentID == 0)
                message = "DepartmentID is required";
            else if (objDeptRoleMapping.RoleID == 0)
                message = "RoleID is required";
            else if (string.IsNullOrWhiteSpace(objDeptRoleMapping.Description))
                message = "Description is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a DepartmentDTO by requiring a non-blank Name, and returns any failure through the out
 * message.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DepartmentRules
    {
        public static bool IsValid(DepartmentDTO objDepartment, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objDepartment.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

/*
 * Checks an AuthorizeMASDTO for a non-blank DocType and a non-zero RoleId and Level, and reports
 * only the first failure.
 */
using CoreDomain;

namespace CoreRules
{
    public static class AuthorizeMASRules
    {
        public static bool IsValid(AuthorizeMASDTO objAuthorizeMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objAuthorizeMAS.DocType))
                message = "DocType is required";
            else if (objAuthorizeMAS.RoleId == 0)
                message = "RoleId is required";
            else if (objAuthorizeMAS.Level == 0)
                message = "Level is required";
            // Success means no check set a message. For example, DocType "PO" with RoleId 0 and
            // Level 0 gives "RoleId is required" and false.
            return message.Length == 0;
        }
    }
}

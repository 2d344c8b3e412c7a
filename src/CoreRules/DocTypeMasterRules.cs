/*
 * Validates a DocTypeMasterDTO by requiring a nonzero DocType, a non-blank DocName and a nonzero
 * FormId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class DocTypeMasterRules
    {
        public static bool IsValid(DocTypeMasterDTO objDocTypeMaster, out string message)
        {
            message = string.Empty;
            // Only the first failing field is reported, so a zero DocType hides a blank DocName.
            if (objDocTypeMaster.DocType == 0)
                message = "DocType is required";
            else if (string.IsNullOrWhiteSpace(objDocTypeMaster.DocName))
                message = "DocName is required";
            else if (objDocTypeMaster.FormId == 0)
                message = "FormId is required";
            return message.Length == 0;
        }
    }
}

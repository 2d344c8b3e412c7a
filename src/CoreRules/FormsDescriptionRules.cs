/*
 * Validates a FormsDescriptionDTO: FormName must be non-blank and ModuleId nonzero.
 */
using CoreDomain;

namespace CoreRules
{
    public static class FormsDescriptionRules
    {
        public static bool IsValid(FormsDescriptionDTO objFormsDescription, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objFormsDescription.FormName))
                message = "FormName is required";
            else if (objFormsDescription.ModuleId == 0)
                message = "ModuleId is required";
            // An empty message, and so a true result, means both checks passed.
            return message.Length == 0;
        }
    }
}

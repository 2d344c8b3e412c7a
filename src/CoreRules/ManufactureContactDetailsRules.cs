/*
 * Validates a ManufactureContactDetailsDTO by requiring a nonzero ManufactureId and a non-blank
 * ContactPerson.
 */
using CoreDomain;

namespace CoreRules
{
    public static class ManufactureContactDetailsRules
    {
        public static bool IsValid(ManufactureContactDetailsDTO objManufactureContactDetails, out string message)
        {
            message = string.Empty;
            // Only these two fields are checked; the first failure sets message and skips the
            // rest.
            if (objManufactureContactDetails.ManufactureId == 0)
                message = "ManufactureId is required";
            else if (string.IsNullOrWhiteSpace(objManufactureContactDetails.ContactPerson))
                message = "ContactPerson is required";
            return message.Length == 0;
        }
    }
}

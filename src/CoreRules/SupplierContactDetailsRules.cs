/*
 * Validates a SupplierContactDetailsDTO by requiring a nonzero SupplierId and a non-blank
 * ContactPerson.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SupplierContactDetailsRules
    {
        public static bool IsValid(SupplierContactDetailsDTO objSupplierContactDetails, out string message)
        {
            message = string.Empty;
            // Only these two fields are checked, and the first failure sets message and skips the
            // rest.
            if (objSupplierContactDetails.SupplierId == 0)
                message = "SupplierId is required";
            else if (string.IsNullOrWhiteSpace(objSupplierContactDetails.ContactPerson))
                message = "ContactPerson is required";
            return message.Length == 0;
        }
    }
}

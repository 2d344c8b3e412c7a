/*
 * Validates a store: Name must be non-blank, then StoreTypeId non-null and nonzero; only the first
 * failure is reported, and an empty message means true.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StoreMASRules
    {
        public static bool IsValid(StoreMASDTO objStoreMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objStoreMAS.Name))
                message = "Name is required";
            else if ((objStoreMAS.StoreTypeId ?? 0) == 0)
                message = "StoreTypeId is required";
            return message.Length == 0;
        }
    }
}

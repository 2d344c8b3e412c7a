/*
 * Validates a StoreMappingMAPDTO by requiring a nonzero StoreId and StoreMappingId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StoreMappingMAPRules
    {
        public static bool IsValid(StoreMappingMAPDTO objStoreMappingMAP, out string message)
        {
            message = string.Empty;
            // StoreId is checked first, and the first zero field found sets message.
            if (objStoreMappingMAP.StoreId == 0)
                message = "StoreId is required";
            else if (objStoreMappingMAP.StoreMappingId == 0)
                message = "StoreMappingId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a StoreTypeMASDTO by requiring a StoreTypeName that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class StoreTypeMASRules
    {
        public static bool IsValid(StoreTypeMASDTO objStoreTypeMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objStoreTypeMAS.StoreTypeName))
                message = "StoreTypeName is required";
            return message.Length == 0;
        }
    }
}

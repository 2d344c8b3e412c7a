/*
 * Validates a RowMASDTO by requiring a non-blank Name and a nonzero StoreId, RoomId and RackId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RowMASRules
    {
        public static bool IsValid(RowMASDTO objRowMAS, out string message)
        {
            message = string.Empty;
            // Checks run Name, StoreId, RoomId, RackId; with only RackId at 0, message is "RackId
            // is required".
            if (string.IsNullOrWhiteSpace(objRowMAS.Name))
                message = "Name is required";
            else if (objRowMAS.StoreId == 0)
                message = "StoreId is required";
            else if (objRowMAS.RoomId == 0)
                message = "RoomId is required";
            else if (objRowMAS.RackId == 0)
                message = "RackId is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a RoomMASDTO by requiring a non-blank Name and a nonzero StoreId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RoomMASRules
    {
        public static bool IsValid(RoomMASDTO objRoomMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objRoomMAS.Name))
                message = "Name is required";
            else if (objRoomMAS.StoreId == 0)
                message = "StoreId is required";
            // False means message names the first failure.
            return message.Length == 0;
        }
    }
}

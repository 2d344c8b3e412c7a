/*
 * Validates a RackMASDTO by requiring a non-blank Name and a nonzero StoreId and RoomId.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RackMASRules
    {
        public static bool IsValid(RackMASDTO objRackMAS, out string message)
        {
            message = string.Empty;
            // Name is checked first, then StoreId, then RoomId, and the first failure wins.
            if (string.IsNullOrWhiteSpace(objRackMAS.Name))
                message = "Name is required";
            else if (objRackMAS.StoreId == 0)
                message = "StoreId is required";
            else if (objRackMAS.RoomId == 0)
                message = "RoomId is required";
            return message.Length == 0;
        }
    }
}

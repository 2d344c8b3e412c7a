/*
 * Validates a BoxMASDTO by testing BoxName and six ids in a fixed order and reporting only the
 * first one that is blank or zero.
 */
using CoreDomain;

namespace CoreRules
{
    public static class BoxMASRules
    {
        public static bool IsValid(BoxMASDTO objBoxMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objBoxMAS.BoxName))
                message = "BoxName is required";
            else if (objBoxMAS.StoreId == 0)
                message = "StoreId is required";
            else if (objBoxMAS.RackId == 0)
                message = "RackId is required";
            else if (objBoxMAS.RoomId == 0)
                message = "RoomId is required";
            else if (objBoxMAS.RowId == 0)
                message = "RowId is required";
            else if (objBoxMAS.HospitalId == 0)
                message = "HospitalId is required";
            else if (objBoxMAS.BranchId == 0)
                message = "BranchId is required";
            // For example, BoxName "B1" with StoreId 0 and RackId 0 gives "StoreId is required"
            // and false; RackId is reported only once StoreId is non-zero.
            return message.Length == 0;
        }
    }
}

/*
 * Validates a unit DTO, which fails with a message only when Name is null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class UnitMASRules
    {
        public static bool IsValid(UnitMASDTO objUnitMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objUnitMAS.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

/*
 * Validates a unit conversion DTO and stops at the first failure: a zero Fromunit is reported
 * before a zero Tounit, so when both are zero only the first is reported.
 */
using CoreDomain;

namespace CoreRules
{
    public static class UnitConversionRules
    {
        public static bool IsValid(UnitConversionDTO objUnitConversion, out string message)
        {
            message = string.Empty;
            if (objUnitConversion.Fromunit == 0)
                message = "Fromunit is required";
            else if (objUnitConversion.Tounit == 0)
                message = "Tounit is required";
            return message.Length == 0;
        }
    }
}

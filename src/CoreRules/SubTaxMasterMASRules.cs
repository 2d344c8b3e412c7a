/*
 * Validates a SubTaxMasterMASDTO by requiring a Name that is not null, empty or whitespace.
 */
using CoreDomain;

namespace CoreRules
{
    public static class SubTaxMasterMASRules
    {
        public static bool IsValid(SubTaxMasterMASDTO objSubTaxMasterMAS, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrWhiteSpace(objSubTaxMasterMAS.Name))
                message = "Name is required";
            return message.Length == 0;
        }
    }
}

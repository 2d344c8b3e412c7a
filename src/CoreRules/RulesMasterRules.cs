/*
 * Validates a RulesMasterDTO by requiring a non-blank WorkFlowName, RuleName and Expression.
 */
using CoreDomain;

namespace CoreRules
{
    public static class RulesMasterRules
    {
        public static bool IsValid(RulesMasterDTO objRulesMaster, out string message)
        {
            message = string.Empty;
            // Expression is only checked for blankness; its text is not parsed or evaluated here.
            if (string.IsNullOrWhiteSpace(objRulesMaster.WorkFlowName))
                message = "WorkFlowName is required";
            else if (string.IsNullOrWhiteSpace(objRulesMaster.RuleName))
                message = "RuleName is required";
            else if (string.IsNullOrWhiteSpace(objRulesMaster.Expression))
                message = "Expression is required";
            return message.Length == 0;
        }
    }
}

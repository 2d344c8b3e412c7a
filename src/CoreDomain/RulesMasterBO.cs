/*
 * Holds one rule of a named workflow: its expression, an optional local parameter, the success
 * event, the error message and type, the expression type and an action, with a soft-delete flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class RulesMasterBO
    {
        #region "CoreMapping"
        public RulesMasterBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string WorkFlowName{ get; set; }
        [Required]
        public string RuleName{ get; set; }
        /// <summary>
        /// The expression strings are stored as plain text. Required checks only that they are
        /// non-blank, not that they parse.
        /// </summary>
        [Required]
        public string Expression{ get; set; }
        [Required]
        public string LocalParamName{ get; set; }
        [Required]
        public string LocalParamExpression{ get; set; }
        /// <summary>
        /// SuccessEvent is an int, unlike the other text fields, and Required accepts any value
        /// including 0.
        /// </summary>
        [Required]
        public int SuccessEvent{ get; set; }
        [Required]
        public string ErrorMessage{ get; set; }
        [Required]
        public string ErrorType{ get; set; }
        [Required]
        public string RuleExpressionType{ get; set; }
        [Required]
        public string Action{ get; set; }
        [Required]
        public bool IsDelete{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

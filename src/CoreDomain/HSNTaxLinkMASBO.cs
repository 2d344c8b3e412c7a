/*
 * Links an HSN entry to a tax by transaction type and state type, starting from ValidFrom. It
 * records the machine name, id and address at insert, update, acceptance and cancellation, along
 * with the approval and cancellation flags.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class HSNTaxLinkMASBO
    {
        #region "CoreMapping"
        public HSNTaxLinkMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public int HSNId{ get; set; }
        [Required]
        public int TaxId{ get; set; }
        /// <summary>
        /// Required on a char never fails, because a char cannot be null. The default '\0' passes
        /// just as well as a real code.
        /// </summary>
        [Required]
        public char TxnType{ get; set; }
        [Required]
        public char StateType{ get; set; }
        /// <summary>
        /// Like every DateTime here, Required accepts DateTime.MinValue, so an unset date passes
        /// validation.
        /// </summary>
        [Required]
        public DateTime ValidFrom{ get; set; }
        [Required]
        public bool Deactive{ get; set; }
        /// <summary>
        /// Every machine string is Required. Validation therefore demands non-whitespace text in
        /// the Accepted and Cancelled groups whatever the Approved and Cancelled flags hold.
        /// </summary>
        [Required]
        public string InsertedMacName{ get; set; }
        [Required]
        public string InsertedMacId{ get; set; }
        [Required]
        public string InsertedMacAddress{ get; set; }
        [Required]
        public string UpdatedMacName{ get; set; }
        [Required]
        public string UpdatedMacId{ get; set; }
        [Required]
        public string UpdatedMacAddress{ get; set; }
        [Required]
        public bool Approved{ get; set; }
        [Required]
        public int ApprovedBy{ get; set; }
        [Required]
        public DateTime AcceptedAt{ get; set; }
        [Required]
        public string AcceptedMacName{ get; set; }
        [Required]
        public string AcceptedMacId{ get; set; }
        [Required]
        public string AcceptedMacAddress{ get; set; }
        [Required]
        public bool Cancelled{ get; set; }
        [Required]
        public int CancelledBy{ get; set; }
        [Required]
        public DateTime CancelledAt{ get; set; }
        [Required]
        public string CancelledMacName{ get; set; }
        [Required]
        public string CancelledMacId{ get; set; }
        [Required]
        public string CancelledMacAddress{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}

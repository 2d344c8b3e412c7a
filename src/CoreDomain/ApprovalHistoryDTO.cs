/*
 * Carries one approval-history record. Every id and the approval flag are nullable ints, so a
 * missing value stays null instead of becoming 0. The approval time is held as text, not as a
 * DateTime.
 */
namespace CoreDomain
{
    public class ApprovalHistoryDTO
    {
        public int ID { get; set; }
        public int? EntityOperationId { get; set; }
        public int? EntityTransactionId { get; set; }
        public int? ApproverID { get; set; }
        public int? IsApproved { get; set; }
        public string Remarks { get; set; }
        public int? DepRoleID { get; set; }
        public string ApprovedAt { get; set; }
    }
}

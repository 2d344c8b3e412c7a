/*
 * Decides whether a transaction has passed its configured approval levels, and can mark every
 * approval as passed once the top level is approved. Both methods compare the configured levels
 * (the map) with the approvals recorded for one transaction. Only the exact, case-sensitive status
 * "Approved" counts as passed.
 */
using CoreDomain;
using System.Collections.Generic;
using System.Linq;
using System;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    public class CommonOperations
    {

        /// <summary>
        /// Returns true only when both lists have the same count and every recorded status is
        /// "Approved". For example, 3 map entries and 3 approved records give true and "Approved at
        /// all levels". Two empty lists skip the loop and give false with an empty warning. Having
        /// more records than map entries also gives false with an empty warning.
        /// </summary>
        public bool IsEntityTransactionApproved(List<EntityApprovalMapDTO> entityApprovalMapDTOs, List<EntityTransactionApprovalDTO> entityTransactionApprovalDTOs, out string warningInfo)
        {
            bool approved = false;
            warningInfo = string.Empty;
            if (entityApprovalMapDTOs.Count == entityTransactionApprovalDTOs.Count)
            {
                foreach (EntityTransactionApprovalDTO dto in entityTransactionApprovalDTOs)
                {
                    if (dto.ApprovalStatus != "Approved")
                    {
                        approved = false;
                        warningInfo = "Approval(s) are pending";
                        break;
                    }
                    else
                        approved = true;
                }
            }
            else if (entityTransactionApprovalDTOs.Count < entityApprovalMapDTOs.Count)
            {
                warningInfo = "Approval(s) are pending.";
            }
            if (approved)
            {
                warningInfo = "Approved at all levels";
            }
            return approved;
        }

        /// <summary>
        /// Finds the approved record with the highest ApprovalLevel. If that level equals the
        /// number of map entries (level 3 of 3, say), every record in the passed list is set to
        /// "Approved" in place. The same list is returned.
        /// </summary>
        public List<EntityTransactionApprovalDTO> SetApprovalOverride(List<EntityApprovalMapDTO> entityApprovalMapDTOs, List<EntityTransactionApprovalDTO> entityTransactionApprovalDTOs)
        {
            EntityTransactionApprovalDTO EntityTransactionApprovalDTO = new EntityTransactionApprovalDTO();
            foreach (EntityTransactionApprovalDTO dto in entityTransactionApprovalDTOs)
            {
                if (dto.ApprovalStatus == "Approved")
                    if (EntityTransactionApprovalDTO.ApprovalLevel < dto.ApprovalLevel)
                        EntityTransactionApprovalDTO = (EntityTransactionApprovalDTO)dto.GetClone();
            }
            if (EntityTransactionApprovalDTO != null)
                if (EntityTransactionApprovalDTO.ApprovalLevel == entityApprovalMapDTOs.Count)
                {
                    foreach (EntityTransactionApprovalDTO dto in entityTransactionApprovalDTOs)
                    {
                        dto.ApprovalStatus = "Approved";
                    }
                }
            return entityTransactionApprovalDTOs;
        }
    }
}

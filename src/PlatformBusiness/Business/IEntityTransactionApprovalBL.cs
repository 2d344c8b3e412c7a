/*
 * Declares internal create, update, get-by-id, list and delete operations for
 * EntityTransactionApprovalDTO records, keyed by an int id.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IEntityTransactionApprovalBL
    {
        int Create(EntityTransactionApprovalDTO objEntityTransactionApproval);
        bool Update(EntityTransactionApprovalDTO objEntityTransactionApproval);
        EntityTransactionApprovalDTO GetById(int Id);
        List<EntityTransactionApprovalDTO> List();
        bool Delete(int id);

    }
}

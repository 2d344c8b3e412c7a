/*
 * Wraps each create, update, read, list and delete of entity transaction approvals in an Audit.NET
 * scope named after the operation. Each call hands the storage work to a new
 * EntityTransactionApprovalDBMgr, so no state is kept between calls. Create and Update first run
 * EntityTransactionApprovalRules.IsValid. If the DTO fails, they throw the rule's message and
 * never touch the data layer. Any exception raised inside a try block is rethrown as a plain
 * Exception with the same message, and the original is kept as InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class EntityTransactionApprovalBL : IEntityTransactionApprovalBL
    {
        /// <summary>
        /// Returns the key that the data manager's Create produces. The key is first stored on the
        /// passed DTO, so the caller's object also carries the new ID.
        /// </summary>
        public int Create(EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            EntityTransactionApprovalDBMgr objEntityTransactionApprovalDBMgr = null;
            try
            {
                // Audit.NET evaluates the target lambda when the scope opens and again when it is
                // disposed, so the audit record holds the DTO both before and after its ID is
                // assigned.
                using (AuditScope auditScope = AuditScope.Create("EntityTransactionApproval: Create", () => objEntityTransactionApproval))
                {

                    string strMessage = string.Empty;
                    // On invalid input the data manager is never created. The thrown exception
                    // still leaves the using block, so the scope is disposed and the event is
                    // saved before the catch rewraps it.
                    if (EntityTransactionApprovalRules.IsValid(objEntityTransactionApproval, out strMessage))
                    {
                        objEntityTransactionApprovalDBMgr = new EntityTransactionApprovalDBMgr();                        
                        objEntityTransactionApproval.ID = objEntityTransactionApprovalDBMgr.Create(objEntityTransactionApproval);
                        
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                // The outer exception reuses the inner message, so a validation failure reaches
                // callers as an Exception with the rule's text, and the original is available as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            return objEntityTransactionApproval.ID;
        }

        /// <summary>
        /// Returns the data manager's Update result unchanged; invalid input throws instead of
        /// returning false.
        /// </summary>
        public bool Update(EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            bool isUpdated = false;
            EntityTransactionApprovalDBMgr objEntityTransactionApprovalDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("EntityTransactionApproval: Update", () => objEntityTransactionApproval))
                {

                    string strMessage = string.Empty;
                    if (EntityTransactionApprovalRules.IsValid(objEntityTransactionApproval, out strMessage))
                    {
                        objEntityTransactionApprovalDBMgr = new EntityTransactionApprovalDBMgr();
                        isUpdated = objEntityTransactionApprovalDBMgr.Update(objEntityTransactionApproval);
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return isUpdated;
        }

        public EntityTransactionApprovalDTO GetById(int id)
        {
            EntityTransactionApprovalDTO? objEntityApprovalTransactionWorkflow = null;
            // The data manager is built outside the try, so an exception from its constructor
            // reaches the caller without being rewrapped.
            EntityTransactionApprovalDBMgr objEntityTransactionApprovalDBMgr = new EntityTransactionApprovalDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("EntityTransactionApproval: GetById", () => id))
                {

                    objEntityApprovalTransactionWorkflow = objEntityTransactionApprovalDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objEntityApprovalTransactionWorkflow;
        }

        public List<EntityTransactionApprovalDTO> List()
        {
            List<EntityTransactionApprovalDTO>? EntityTransactionApprovalList = null;
            EntityTransactionApprovalDBMgr? objEntityTransactionApprovalDBMgr = null;
            string? auditEventType = null;

            try
            {
                // The lambda reads the local list when the scope closes, so the audit record sees
                // the list fetched inside the block rather than the null it held at the start.
                using (AuditScope auditScope = AuditScope.Create("EntityTransactionApproval: List", () => EntityTransactionApprovalList))
                {
                    auditEventType = auditScope.EventType;
                    objEntityTransactionApprovalDBMgr = new EntityTransactionApprovalDBMgr();
                    EntityTransactionApprovalList = new List<EntityTransactionApprovalDTO>();
                    EntityTransactionApprovalList = objEntityTransactionApprovalDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return EntityTransactionApprovalList;
        }

        /// <summary>
        /// Returns the data manager's Delete result as is; the audit scope records only the
        /// requested id.
        /// </summary>
        public bool Delete(int id)
        {
            EntityTransactionApprovalDBMgr? objEntityTransactionApprovalDBMgr = null;
            bool isDeleted = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("EntityTransactionApproval: Delete", () => id))
                {

                    objEntityTransactionApprovalDBMgr = new EntityTransactionApprovalDBMgr();
                    isDeleted = objEntityTransactionApprovalDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return isDeleted;
        }
    }
}

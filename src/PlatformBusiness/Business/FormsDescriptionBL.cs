/*
 * Exposes audited create, update, read, list, paged module-filtered list and delete operations for
 * form descriptions. Each call uses its own FormsDescriptionDBMgr for storage. Writes go through
 * FormsDescriptionRules.IsValid first and throw its message if the DTO fails. The filtered list
 * forwards a module id, a date range and paging values straight to the data manager without
 * checking them here. Exceptions inside each try block are rethrown as a plain Exception with the
 * same message, and the original is kept as InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class FormsDescriptionBL : IFormsDescriptionBL
    {
        /// <summary>
        /// Stores the data manager's new key in objFormsDescription.Id and returns that same value.
        /// </summary>
        public int Create(FormsDescriptionDTO objFormsDescription)
        {
            string? auditEventType = null;
            FormsDescriptionDBMgr objFormsDescriptionDBMgr = null;
            try
            {
                // Audit.NET reads this target at scope start and again on disposal, so the record
                // includes the Id assigned inside the block.
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: Create", () => objFormsDescription))
                {

                    string strMessage = string.Empty;
                    if (FormsDescriptionRules.IsValid(objFormsDescription, out strMessage))
                    {
                        objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();
                        objFormsDescription.Id = objFormsDescriptionDBMgr.Create(objFormsDescription);
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objFormsDescription.Id;
        }

        public bool Update(FormsDescriptionDTO objFormsDescription)
        {
            string? auditEventType = null;
            bool isUpdated = false;
            FormsDescriptionDBMgr objFormsDescriptionDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: Update", () => objFormsDescription))
                {

                    string strMessage = string.Empty;
                    // Invalid DTOs never reach the data manager. The thrown message leaves the
                    // using block, the scope is disposed and audited, and then the catch rewraps
                    // it.
                    if (FormsDescriptionRules.IsValid(objFormsDescription, out strMessage))
                    {
                        objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();

                        isUpdated = objFormsDescriptionDBMgr.Update(objFormsDescription);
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

        public FormsDescriptionDTO GetById(int id)
        {
            FormsDescriptionDTO? objFormsDescription = null;
            // Constructed before the try, so a failure while creating it is not rewrapped.
            FormsDescriptionDBMgr objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: GetById", () => id))
                {

                    objFormsDescription = objFormsDescriptionDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objFormsDescription;
        }

        public List<FormsDescriptionDTO> List()
        {
            List<FormsDescriptionDTO>? FormsDescriptionList = null;
            FormsDescriptionDBMgr? objFormsDescriptionDBMgr = null;
            string? auditEventType = null;

            try
            {
                // The lambda reads FormsDescriptionList at disposal, so the audit target is the
                // fetched list, not the null it started as.
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: List", () => FormsDescriptionList))
                {
                    auditEventType = auditScope.EventType;
                    objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();
                    FormsDescriptionList = new List<FormsDescriptionDTO>();
                    FormsDescriptionList = objFormsDescriptionDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return FormsDescriptionList;
        }

        /// <summary>
        /// Id, startDate, endDate, pageNum and pageSize pass through unchanged to
        /// ListFormsDescriptionByModuleID. No range or order checks are made here, so, for example,
        /// an endDate earlier than startDate goes to the data layer as is.
        /// </summary>
        public List<FormsDescriptionDTO> ListFormsDescriptionByModuleId(int Id, DateTime startDate, DateTime endDate,int pageNum,int pageSize)
        {
            List<FormsDescriptionDTO>? FormsDescriptionList = null;
            FormsDescriptionDBMgr? objFormsDescriptionDBMgr = null;
            string? auditEventType = null;

            try
            {
                // Uses the same event type string as List, so audit entries from both methods
                // share one type.
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: List", () => FormsDescriptionList))
                {
                    auditEventType = auditScope.EventType;
                    objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();
                    FormsDescriptionList = new List<FormsDescriptionDTO>();
                    FormsDescriptionList = objFormsDescriptionDBMgr.ListFormsDescriptionByModuleID(Id, startDate, endDate,pageNum,pageSize);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return FormsDescriptionList;
        }

        public bool Delete(int id)
        {
            FormsDescriptionDBMgr? objFormsDescriptionDBMgr = null;
            bool isDeleted = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("FormsDescription: Delete", () => id))
                {

                    objFormsDescriptionDBMgr = new FormsDescriptionDBMgr();
                    // Returns the data manager's Delete flag unchanged; only the id is audited.
                    isDeleted = objFormsDescriptionDBMgr.Delete(id);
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

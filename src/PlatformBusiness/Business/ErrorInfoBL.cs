/*
 * Runs create, update, read, list and delete for ErrorInfo records, each inside an Audit.NET scope
 * named after the operation. Storage is delegated to a fresh ErrorInfoDBMgr on every call. Writes
 * are gated by ErrorInfoRules.IsValid, whose message becomes the thrown exception's text. Failures
 * inside each try block are rethrown as a plain Exception with the same message, and the original
 * is kept as InnerException.
 */
using Audit.Core;
using CoreRules;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class ErrorInfoBL : IErrorInfoBL
    {
        /// <summary>
        /// The new key from the data manager is written back to objErrorInfo.Id before being
        /// returned, so the caller's instance and the return value agree.
        /// </summary>
        public int Create(ErrorInfo objErrorInfo)
        {
            string? auditEventType = null;
            ErrorInfoDBMgr objErrorInfoDBMgr = null;
            try
            {
                // Audit.NET reads the target at scope start and again at disposal, so the record
                // shows the object before and after Id is set.
                using (AuditScope auditScope = AuditScope.Create("ErrorInfo: Create", () => objErrorInfo))
                {

                    string strMessage = string.Empty;
                    if (ErrorInfoRules.IsValid(objErrorInfo, out strMessage))
                    {
                        objErrorInfoDBMgr = new ErrorInfoDBMgr();
                        objErrorInfo.Id = objErrorInfoDBMgr.Create(objErrorInfo);
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objErrorInfo.Id;
        }

        public bool Update(ErrorInfo objErrorInfo)
        {
            string? auditEventType = null;
            bool isUpdated = false;
            ErrorInfoDBMgr objErrorInfoDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ErrorInfo: Update", () => objErrorInfo))
                {

                    string strMessage = string.Empty;
                    // Validation runs before the data manager exists. A failing rule throws inside
                    // the scope, which is still disposed and audited before the catch rewraps the
                    // exception.
                    if (ErrorInfoRules.IsValid(objErrorInfo, out strMessage))
                    {
                        objErrorInfoDBMgr = new ErrorInfoDBMgr();

                        isUpdated = objErrorInfoDBMgr.Update(objErrorInfo);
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

        public ErrorInfo GetById(int id)
        {
            ErrorInfo? objErrorInfo = null;
            // Created before the try block, so an exception from its constructor is not rewrapped
            // the way the others are.
            ErrorInfoDBMgr objErrorInfoDBMgr = new ErrorInfoDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ErrorInfo: GetById", () => id))
                {

                    objErrorInfo = objErrorInfoDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objErrorInfo;
        }

        public List<ErrorInfo> List()
        {
            List<ErrorInfo>? ErrorInfoList = null;
            ErrorInfoDBMgr? objErrorInfoDBMgr = null;
            string? auditEventType = null;

            try
            {
                // The lambda closes over ErrorInfoList, so when the scope is disposed the audit
                // target reflects the list returned by the data manager, not the initial null.
                using (AuditScope auditScope = AuditScope.Create("ErrorInfo: List", () => ErrorInfoList))
                {
                    auditEventType = auditScope.EventType;
                    objErrorInfoDBMgr = new ErrorInfoDBMgr();
                    ErrorInfoList = new List<ErrorInfo>();
                    ErrorInfoList = objErrorInfoDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return ErrorInfoList;
        }

        public bool Delete(int id)
        {
            ErrorInfoDBMgr? objErrorInfoDBMgr = null;
            bool isDeleted = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ErrorInfo: Delete", () => id))
                {

                    objErrorInfoDBMgr = new ErrorInfoDBMgr();
                    // The boolean from the data manager is returned unchanged; the audit scope's
                    // target is only the id.
                    isDeleted = objErrorInfoDBMgr.Delete(id);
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

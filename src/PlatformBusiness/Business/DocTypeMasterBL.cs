/*
 * Provides validated, audited create, update, read, list and delete operations for document type
 * master records, delegating each to a fresh DocTypeMasterDBMgr. Create and Update call
 * DocTypeMasterRules.IsValid first and throw its message when the check fails, so only valid DTOs
 * are sent to the data layer. Each operation is wrapped in an Audit.NET scope whose target is read
 * through a lambda. All exceptions are rethrown as a new Exception with the original kept as
 * InnerException.
 */
using System;
using System.Collections.Generic;
using PlatformDataAccess.DataAccessMgr;
using System.Transactions;
using Audit.Core;
using CoreDomain;
using CoreRules;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Declare the business methods for the DocTypeMasterBL
    /// </summary>
    public class DocTypeMasterBL : IDocTypeMasterBL
    {
        /// <summary>
        /// This method will create a new DocTypeMasterDTO to the database
        /// </summary>
        /// <param name="objDocTypeMaster"></param>
        /// <returns></returns>
        public int Create(DocTypeMasterDTO objDocTypeMaster)
        {
            string modified_by = null;

            DocTypeMasterDBMgr objDBMgr = null;

            try
            {
                // The lambda gives the audit scope the DTO by reference, so the Id set below is
                // visible on the audited object.
                using (var auditScope = AuditScope.Create("DocTypeMaster: Create", () => objDocTypeMaster))
                {
                    string vErrMsg = string.Empty;
                    // Validation comes before any data access; when it fails, vErrMsg carries the
                    // reason into the exception below.
                    if (DocTypeMasterRules.IsValid(objDocTypeMaster, out vErrMsg))
                    {
                        objDBMgr = new DocTypeMasterDBMgr();
                        // This entity's key property is Id, not ID; the generated key is written
                        // back onto the caller's object.
                        objDocTypeMaster.Id = objDBMgr.Create(objDocTypeMaster);
                    }
                    else
                    {
                        // Thrown inside the try, so it is wrapped again by the catch below before
                        // reaching the caller.
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                // The outer exception repeats the inner message; the original exception type is
                // available only through InnerException.
                throw new Exception(exp.Message, exp);
            }
            return objDocTypeMaster.Id;
        }

        /// <summary>
        /// This method will update the existing DocTypeMasterDTO to the database
        /// </summary>
        /// <param name="objDocTypeMaster"></param>
        /// <returns></returns>
        public bool Update(DocTypeMasterDTO objDocTypeMaster)
        {
            string modified_by = null;
            bool isSuccess = false;
            DocTypeMasterDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("DocTypeMaster: Update", () => objDocTypeMaster))
                {
                    string vErrMsg = string.Empty;
                    if (DocTypeMasterRules.IsValid(objDocTypeMaster, out vErrMsg))
                    {
                        objDBMgr = new DocTypeMasterDBMgr();
                        // Returns whatever the data layer reports; invalid input throws rather
                        // than yielding false.
                        isSuccess = objDBMgr.Update(objDocTypeMaster);
                    }
                    else
                    {
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return isSuccess;
        }

        /// <summary>
        /// This method will call the database layout to retrive the DocTypeMaster using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public DocTypeMasterDTO GetById(int id)
        {
            DocTypeMasterDTO objDocTypeMaster = null;
            // Constructed before the try, so a constructor failure escapes without being
            // rewrapped.
            DocTypeMasterDBMgr objDBMgr = new DocTypeMasterDBMgr();
            try
            {
                using (var auditScope = AuditScope.Create("DocTypeMaster: GetById", () => id))
                {
                    objDocTypeMaster = objDBMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return objDocTypeMaster;
        }

        /// <summary>
        /// This method will call the database layout to retrieve the list of DocTypeMasters
        /// </summary>
        /// <returns></returns>

        public List<DocTypeMasterDTO> List()
        {
            List<DocTypeMasterDTO> DocTypeMasterList = null;
            DocTypeMasterDBMgr objDocTypeMasterDBMgr = null;

            string eventType;
            try
            {
                // The lambda reads the local list whenever the scope evaluates it: null at
                // creation, the fetched list after the assignment below.
                using (var auditScope = AuditScope.Create("DocTypeMaster: List", () => DocTypeMasterList))
                {
                    eventType = auditScope.EventType;
                    objDocTypeMasterDBMgr = new DocTypeMasterDBMgr();
                    DocTypeMasterList = new List<DocTypeMasterDTO>();
                    DocTypeMasterList = objDocTypeMasterDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DocTypeMasterList;
        }

        /// <summary>
        /// This method will call the database layer to delete a DocTypeMaster using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            DocTypeMasterDBMgr objDBMgr = null;
            bool returnValue = false;
            try
            {
                using (var auditScope = AuditScope.Create("DocTypeMaster: Delete", () => id))
                {
                    objDBMgr = new DocTypeMasterDBMgr();
                    // The id is not checked and no rules run; the data layer's boolean is returned
                    // unchanged.
                    returnValue = objDBMgr.Delete(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return returnValue;
        }
    }
}

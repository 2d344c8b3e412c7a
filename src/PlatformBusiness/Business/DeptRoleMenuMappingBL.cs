/*
 * Offers validated, audited create, update, read, list and delete operations for
 * department-role-menu mapping records, with each call building its own DeptRoleMenuMappingDBMgr.
 * Create and Update must pass DeptRoleMenuMappingRules.IsValid before the data layer is touched;
 * otherwise they throw with the rules' message. Each operation runs inside an Audit.NET scope
 * named after the entity and the action. Any failure is rethrown as a new Exception keeping the
 * message and the original as InnerException.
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
    /// Declare the business methods for the DeptRoleMenuMappingBL
    /// </summary>
    public class DeptRoleMenuMappingBL : IDeptRoleMenuMappingBL
    {
        /// <summary>
        /// This method will create a new DeptRoleMenuMappingDTO to the database
        /// </summary>
        /// <param name="objDeptRoleMenuMapping"></param>
        /// <returns></returns>
        public int Create(DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            string modified_by = null;

            DeptRoleMenuMappingDBMgr objDBMgr = null;

            try
            {
                // The target lambda reads the DTO through the closure, so the audit scope sees the
                // same object that receives its ID below.
                using (var auditScope = AuditScope.Create("DeptRoleMenuMapping: Create", () => objDeptRoleMenuMapping))
                {
                    string vErrMsg = string.Empty;
                    // Invalid input stops here: the rules' message becomes the text of the
                    // exception thrown in the else branch.
                    if (DeptRoleMenuMappingRules.IsValid(objDeptRoleMenuMapping, out vErrMsg))
                    {
                        objDBMgr = new DeptRoleMenuMappingDBMgr();
                        // The new ID is stored on the caller's DTO as well as returned, so the
                        // passed object is changed by this call.
                        objDeptRoleMenuMapping.ID = objDBMgr.Create(objDeptRoleMenuMapping);
                    }
                    else
                    {
                        // Caught by the catch below and rewrapped, so the rules' message appears
                        // on both the outer and inner exception.
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                // Every error leaves as a plain Exception; callers that need the original
                // exception type must inspect InnerException.
                throw new Exception(exp.Message, exp);
            }
            return objDeptRoleMenuMapping.ID;
        }

        /// <summary>
        /// This method will update the existing DeptRoleMenuMappingDTO to the database
        /// </summary>
        /// <param name="objDeptRoleMenuMapping"></param>
        /// <returns></returns>
        public bool Update(DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            string modified_by = null;
            bool isSuccess = false;
            DeptRoleMenuMappingDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMenuMapping: Update", () => objDeptRoleMenuMapping))
                {
                    string vErrMsg = string.Empty;
                    if (DeptRoleMenuMappingRules.IsValid(objDeptRoleMenuMapping, out vErrMsg))
                    {
                        objDBMgr = new DeptRoleMenuMappingDBMgr();
                        // A false result can only come from the data layer, since failed
                        // validation throws instead of returning.
                        isSuccess = objDBMgr.Update(objDeptRoleMenuMapping);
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
        /// This method will call the database layout to retrive the DeptRoleMenuMapping using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public DeptRoleMenuMappingDTO GetById(int id)
        {
            DeptRoleMenuMappingDTO objDeptRoleMenuMapping = null;
            // Created outside the try, so a failure while constructing the manager is not
            // rewrapped the way a failure in GetByID is.
            DeptRoleMenuMappingDBMgr objDBMgr = new DeptRoleMenuMappingDBMgr();
            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMenuMapping: GetById", () => id))
                {
                    objDeptRoleMenuMapping = objDBMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return objDeptRoleMenuMapping;
        }

        /// <summary>
        /// This method will call the database layout to retrieve the list of DeptRoleMenuMappings
        /// </summary>
        /// <returns></returns>

        public List<DeptRoleMenuMappingDTO> List()
        {
            List<DeptRoleMenuMappingDTO> DeptRoleMenuMappingList = null;
            DeptRoleMenuMappingDBMgr objDeptRoleMenuMappingDBMgr = null;

            string eventType;
            try
            {
                // Because the target is a lambda over the local list, the scope sees null before
                // the fetch and the fetched list after it.
                using (var auditScope = AuditScope.Create("DeptRoleMenuMapping: List", () => DeptRoleMenuMappingList))
                {
                    eventType = auditScope.EventType;
                    objDeptRoleMenuMappingDBMgr = new DeptRoleMenuMappingDBMgr();
                    DeptRoleMenuMappingList = new List<DeptRoleMenuMappingDTO>();
                    DeptRoleMenuMappingList = objDeptRoleMenuMappingDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DeptRoleMenuMappingList;
        }

        /// <summary>
        /// This method will call the database layer to delete a DeptRoleMenuMapping using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            DeptRoleMenuMappingDBMgr objDBMgr = null;
            bool returnValue = false;
            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMenuMapping: Delete", () => id))
                {
                    objDBMgr = new DeptRoleMenuMappingDBMgr();
                    // No rules run before a delete; the id goes to the data layer unchecked and
                    // its boolean is returned as is.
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

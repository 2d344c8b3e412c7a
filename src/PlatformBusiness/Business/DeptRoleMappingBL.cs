/*
 * Exposes department-role mapping records to callers by validating them with DeptRoleMappingRules
 * and handing each operation to a new DeptRoleMappingDBMgr inside an Audit.NET scope. Create and
 * Update run the rules first and throw with the rules' message when they fail, so invalid input
 * never reaches the data layer. Besides single-record reads, full listing and deletes, it offers
 * two paged, date-bounded queries keyed by department or by role. Every method rethrows any
 * failure as a new Exception with the same message and the original as InnerException. The class
 * has no fields, so calls share no state.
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
    /// Declare the business methods for the DeptRoleMappingBL
    /// </summary>
    public class DeptRoleMappingBL : IDeptRoleMappingBL
    {
        /// <summary>
        /// This method will create a new DeptRoleMappingDTO to the database
        /// </summary>
        /// <param name="objDeptRoleMapping"></param>
        /// <returns></returns>
        public int Create(DeptRoleMappingDTO objDeptRoleMapping)
        {
            string modified_by = null;

            DeptRoleMappingDBMgr objDBMgr = null;

            try
            {
                // The audit target is given as a lambda over the parameter, so the scope reads the
                // DTO object itself whenever it evaluates the target, and the ID written onto it
                // below is visible through the same reference.
                using (var auditScope = AuditScope.Create("DeptRoleMapping: Create", () => objDeptRoleMapping))
                {
                    string vErrMsg = string.Empty;
                    // Validation runs before any manager is created; vErrMsg receives the rules'
                    // message and becomes the exception text when the check fails.
                    if (DeptRoleMappingRules.IsValid(objDeptRoleMapping, out vErrMsg))
                    {
                        objDBMgr = new DeptRoleMappingDBMgr();
                        // The key returned by the data layer is written back onto the caller's
                        // DTO, so the caller's object carries the new ID as well as the return
                        // value.
                        objDeptRoleMapping.ID = objDBMgr.Create(objDeptRoleMapping);
                    }
                    else
                    {
                        // This throw sits inside the try, so the catch below wraps it once more;
                        // callers see the rules' message on both the outer exception and its
                        // InnerException.
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures from validation, the audit scope or the data layer all leave as a plain
                // Exception with the same message; the original type and stack trace survive only
                // in InnerException.
                throw new Exception(exp.Message, exp);
            }
            // Reached only when validation passed and the data layer's Create returned without
            // throwing.
            return objDeptRoleMapping.ID;
        }

        /// <summary>
        /// This method will update the existing DeptRoleMappingDTO to the database
        /// </summary>
        /// <param name="objDeptRoleMapping"></param>
        /// <returns></returns>
        public bool Update(DeptRoleMappingDTO objDeptRoleMapping)
        {
            string modified_by = null;
            bool isSuccess = false;
            DeptRoleMappingDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMapping: Update", () => objDeptRoleMapping))
                {
                    string vErrMsg = string.Empty;
                    if (DeptRoleMappingRules.IsValid(objDeptRoleMapping, out vErrMsg))
                    {
                        objDBMgr = new DeptRoleMappingDBMgr();
                        // The result comes straight from the data layer; invalid input never
                        // produces false here, because it throws instead.
                        isSuccess = objDBMgr.Update(objDeptRoleMapping);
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
        /// This method will call the database layout to retrive the DeptRoleMapping using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public DeptRoleMappingDTO GetById(int id)
        {
            DeptRoleMappingDTO objDeptRoleMapping = null;
            // The manager is built before the try, so an exception from its constructor propagates
            // without the wrapping that failures in GetByID get.
            DeptRoleMappingDBMgr objDBMgr = new DeptRoleMappingDBMgr();
            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMapping: GetById", () => id))
                {
                    // Whatever GetByID returns for an unknown id is handed back unchanged.
                    objDeptRoleMapping = objDBMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return objDeptRoleMapping;
        }

        /// <summary>
        /// This method will call the database layout to retrieve the list of DeptRoleMappings
        /// </summary>
        /// <returns></returns>

        public List<DeptRoleMappingDTO> List()
        {
            List<DeptRoleMappingDTO> DeptRoleMappingList = null;
            DeptRoleMappingDBMgr objDeptRoleMappingDBMgr = null;

            string eventType;
            try
            {
                // The lambda reads DeptRoleMappingList at the moment the scope evaluates it, so a
                // read at creation sees null and a read after the assignment below sees the
                // fetched list.
                using (var auditScope = AuditScope.Create("DeptRoleMapping: List", () => DeptRoleMappingList))
                {
                    eventType = auditScope.EventType;
                    objDeptRoleMappingDBMgr = new DeptRoleMappingDBMgr();
                    DeptRoleMappingList = new List<DeptRoleMappingDTO>();
                    DeptRoleMappingList = objDeptRoleMappingDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DeptRoleMappingList;
        }

        /// <summary>
        /// This method will call the database layer to retrieve the list of DeptRoleMapping based on DeptID,roleID
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public List<DeptRoleMappingDTO> ListDeptRoleMappingByDepartmentId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<DeptRoleMappingDTO> DeptRoleMappingList = null;
            DeptRoleMappingDBMgr objDeptRoleMappingDBMgr = null;

            string eventType;
            try
            {
                // Uses the same event name as List, so audit records from this query, the role
                // query and the full list all share one event type.
                using (var auditScope = AuditScope.Create("DeptRoleMapping: List", () => DeptRoleMappingList))
                {
                    eventType = auditScope.EventType;
                    objDeptRoleMappingDBMgr = new DeptRoleMappingDBMgr();
                    DeptRoleMappingList = new List<DeptRoleMappingDTO>();
                    // All five arguments reach the data layer exactly as given; nothing here
                    // checks them, so for example pageNum 0 or an endDate earlier than startDate
                    // is passed on unchanged.
                    DeptRoleMappingList = objDeptRoleMappingDBMgr.ListDeptRoleMappingByDepartmentID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DeptRoleMappingList;
        }

        /// <summary>
        /// Same flow as the department query, except that Id is sent to ListDeptRoleMappingByRoleID
        /// and so is matched against roles; the audit event name is again the shared list name.
        /// </summary>
        public List<DeptRoleMappingDTO> ListDeptRoleMappingByRoleId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<DeptRoleMappingDTO> DeptRoleMappingList = null;
            DeptRoleMappingDBMgr objDeptRoleMappingDBMgr = null;

            string eventType;
            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMapping: List", () => DeptRoleMappingList))
                {
                    eventType = auditScope.EventType;
                    objDeptRoleMappingDBMgr = new DeptRoleMappingDBMgr();
                    DeptRoleMappingList = new List<DeptRoleMappingDTO>();
                    DeptRoleMappingList = objDeptRoleMappingDBMgr.ListDeptRoleMappingByRoleID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DeptRoleMappingList;
        }

        /// <summary>
        /// This method will call the database layer to delete a DeptRoleMapping using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            DeptRoleMappingDBMgr objDBMgr = null;
            bool returnValue = false;
            try
            {
                using (var auditScope = AuditScope.Create("DeptRoleMapping: Delete", () => id))
                {
                    objDBMgr = new DeptRoleMappingDBMgr();
                    // The data layer's result is returned as is; no rules run before a delete and
                    // id is not checked here.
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

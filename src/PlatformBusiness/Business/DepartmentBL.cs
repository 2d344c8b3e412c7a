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
    /// Declare the business methods for the DepartmentBL
    /// </summary>
    public class DepartmentBL : IDepartmentBL
    {
        /// <summary>
        /// This method will create a new DepartmentDTO to the database
        /// </summary>
        /// <param name="objDepartment"></param>
        /// <returns></returns>
        public int Create(DepartmentDTO objDepartment)
        {
            string modified_by = null;

            DepartmentDBMgr objDBMgr = null;

            try
            {
                // The getter is a closure over objDepartment, so Audit.NET reads it when the scope
                // opens and again when it closes. The ID assigned below therefore appears only in
                // the closing snapshot.
                using (var auditScope = AuditScope.Create("Department: Create", () => objDepartment))
                {
                    string vErrMsg = string.Empty;
                    if (DepartmentRules.IsValid(objDepartment, out vErrMsg))
                    {
                        objDBMgr = new DepartmentDBMgr();
                        // The new key is written back onto the caller's DTO as well as returned,
                        // so the object passed in is changed.
                        objDepartment.ID = objDBMgr.Create(objDepartment);
                    }
                    else
                    {
                        // This is thrown inside the using, so the audit scope is disposed while it
                        // unwinds. A rule failure never produces a return value.
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                // Every failure leaves as a plain Exception carrying the same message. The
                // original exception and its type survive only as InnerException.
                throw new Exception(exp.Message, exp);
            }
            return objDepartment.ID;
        }

        /// <summary>
        /// This method will update the existing DepartmentDTO to the database
        /// </summary>
        /// <param name="objDepartment"></param>
        /// <returns></returns>
        public bool Update(DepartmentDTO objDepartment)
        {
            string modified_by = null;
            bool isSuccess = false;
            DepartmentDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("Department: Update", () => objDepartment))
                {
                    string vErrMsg = string.Empty;
                    if (DepartmentRules.IsValid(objDepartment, out vErrMsg))
                    {
                        objDBMgr = new DepartmentDBMgr();
                        isSuccess = objDBMgr.Update(objDepartment);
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
        /// This method will call the database layer to retrive the Department using  id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public DepartmentDTO GetById(int id)
        {
            DepartmentDTO objDepartment = null;
            // This is built outside the try, so an exception from the constructor reaches the
            // caller without being wrapped.
            DepartmentDBMgr objDBMgr = new DepartmentDBMgr();
            try
            {
                using (var auditScope = AuditScope.Create("Department: GetById", () => id))
                {
                    objDepartment = objDBMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return objDepartment;
        }

        /// <summary>
        /// This method will call the database layer to retrive the list of Departments
        /// </summary>
        /// <returns></returns>

        public List<DepartmentDTO> List()
        {
            List<DepartmentDTO> DepartmentList = null;
            DepartmentDBMgr objDepartmentDBMgr = null;

            string eventType;
            try
            {
                // The lambda reads the variable rather than its current value. At open it sees
                // null; at close it sees whatever List() returned.
                using (var auditScope = AuditScope.Create("Department: List", () => DepartmentList))
                {
                    eventType = auditScope.EventType;
                    objDepartmentDBMgr = new DepartmentDBMgr();
                    DepartmentList = new List<DepartmentDTO>();
                    DepartmentList = objDepartmentDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return DepartmentList;
        }

        /// <summary>
        /// This method will call the database layer to delete a Department using  id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public bool Delete(int id)
        {
            DepartmentDBMgr objDBMgr = null;
            bool returnValue = false;
            try
            {
                using (var auditScope = AuditScope.Create("Department: Delete", () => id))
                {
                    objDBMgr = new DepartmentDBMgr();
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

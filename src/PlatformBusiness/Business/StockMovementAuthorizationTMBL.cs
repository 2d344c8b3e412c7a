/*
 * Business-layer handling of stock movement authorization records. Public methods open an
 * Audit.NET scope, build a fresh StockMovementAuthorizationTMDBMgr, and return the manager's
 * result; Create and Update are gated by StockMovementAuthorizationTMRules.IsValid. List queries
 * take a date range and page settings that pass through unchanged. A private helper stamps
 * approval data on a DTO when that DTO reports approval is required. Failures inside the try
 * blocks are rethrown as a plain Exception that keeps the original as InnerException.
 */
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CoreRules;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    public class StockMovementAuthorizationTMBL : IStockMovementAuthorizationTMBL
    {
        /// <summary>
        /// A rule rejection throws with the rule's message before the manager is created. On
        /// success the manager's id is written into the caller's DTO and returned.
        /// </summary>
        public int Create(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {
            string objStringBuilder = null;
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: Create", () => objStockMovementAuthorizationTM))
                {
                    string data = string.Empty;
                    if (StockMovementAuthorizationTMRules.IsValid(objStockMovementAuthorizationTM, out data))
                    {
                        objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                        objStockMovementAuthorizationTM.Id = objStockMovementAuthorizationTMDBMgr.Create(objStockMovementAuthorizationTM);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockMovementAuthorizationTM.Id;
        }

        /// <summary>
        /// Repeats the Create validation, then returns the manager's bool unchanged.
        /// </summary>
        public bool Update(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {
            string objStringBuilder = null;
            Boolean result = false;
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: Update", () => objStockMovementAuthorizationTM))
                {
                    string data = string.Empty;
                    if (StockMovementAuthorizationTMRules.IsValid(objStockMovementAuthorizationTM, out data))
                    {
                        objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                        result = objStockMovementAuthorizationTMDBMgr.Update(objStockMovementAuthorizationTM);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }


        /// <summary>
        /// Approval is applied only when the DTO's IsApprovalRequired is true. In that case
        /// objApproval is mutated, since its ApprovalDate is overwritten, and is then passed to the
        /// DTO's ExecuteApproval. Otherwise both objects are left untouched. Either way the same
        /// DTO instance comes back, so the caller's reference and the return value are one object.
        /// </summary>
        private StockMovementAuthorizationTMDTO SetApproval(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM, ApprovalInfo objApproval)
        {
            if (objStockMovementAuthorizationTM.IsApprovalRequired)
            {
                // DateTime.Now takes the local clock of the machine running this code, so any
                // ApprovalDate the caller set beforehand is replaced.
                objApproval.ApprovalDate = System.DateTime.Now;
                objStockMovementAuthorizationTM.ExecuteApproval(objApproval);
            }
            return objStockMovementAuthorizationTM;
        }
        public StockMovementAuthorizationTMDTO GetById(int id)
        {
            StockMovementAuthorizationTMDTO objStockMovementAuthorizationTMDTO = null;
            // Built before the try, so a constructor exception reaches the caller without the
            // Exception wrapping.
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();           

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: GetById", () => id))
                {
                    objStockMovementAuthorizationTMDTO = objStockMovementAuthorizationTMDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockMovementAuthorizationTMDTO;
        }

        /// <summary>
        /// pageNum and pageSize default to 0 and, like the dates, go to the manager unchanged; what
        /// 0 means is decided there.
        /// </summary>
        public List<StockMovementAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockMovementAuthorizationTMDTO> StockMovementAuthorizationTMList = null;
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // The lambda reads StockMovementAuthorizationTMList, which is null at scope start
                // and holds the manager's list after the assignment.
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: List", () => StockMovementAuthorizationTMList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                    StockMovementAuthorizationTMList = new List<StockMovementAuthorizationTMDTO>();
                    StockMovementAuthorizationTMList = objStockMovementAuthorizationTMDBMgr.List(startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockMovementAuthorizationTMList;
        }
        /// <summary>
        /// Filters by a StockInMasterTM id and shares the "List" event type with the other list
        /// methods, so the audit label alone does not tell them apart.
        /// </summary>
        public List<StockMovementAuthorizationTMDTO> ListStockMovementAuthorizationTMByStockInMasterTMId(int Id, DateTime startDate, DateTime endDate,int pageNum, int pageSize)
        {
            List<StockMovementAuthorizationTMDTO> StockMovementAuthorizationTMList = null;
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;
            string objStringBuilder = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: List", () => StockMovementAuthorizationTMList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                    StockMovementAuthorizationTMList = new List<StockMovementAuthorizationTMDTO>();
                    StockMovementAuthorizationTMList = objStockMovementAuthorizationTMDBMgr.ListStockMovementAuthorizationTMByStockInMasterTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockMovementAuthorizationTMList;
        }
        /// <summary>
        /// Filters by an AuthorizeMAS id; the id, date range and paging reach the manager exactly
        /// as received.
        /// </summary>
        public List<StockMovementAuthorizationTMDTO> ListStockMovementAuthorizationTMByAuthorizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockMovementAuthorizationTMDTO> StockMovementAuthorizationTMList = null;
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;
            string objStringBuilder = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: List", () => StockMovementAuthorizationTMList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                    StockMovementAuthorizationTMList = new List<StockMovementAuthorizationTMDTO>();
                    StockMovementAuthorizationTMList = objStockMovementAuthorizationTMDBMgr.ListStockMovementAuthorizationTMByAuthorizeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockMovementAuthorizationTMList;
        }

        /// <summary>
        /// No rules check runs before deletion; the manager's bool is returned as is.
        /// </summary>
        public bool Delete(int id)
        {
            StockMovementAuthorizationTMDBMgr objStockMovementAuthorizationTMDBMgr = null;
            Boolean result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockMovementAuthorizationTM: Delete", () => id))
                {
                    objStockMovementAuthorizationTMDBMgr = new StockMovementAuthorizationTMDBMgr();
                    result = objStockMovementAuthorizationTMDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
    }
}

/*
 * Business-layer access to stock-in sub-detail records. Every method opens an Audit.NET scope,
 * builds a fresh StockInSubDetailsTDDBMgr, and hands back the manager's result. Create and Update
 * must first pass StockInSubDetailsTDRules.IsValid, and the rule's message becomes the thrown
 * exception's message. Three list variants filter by a parent or related id plus a date range and
 * page settings, all forwarded unchanged. Any failure is rethrown as a plain Exception with the
 * original as InnerException.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using Audit.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CoreRules;

namespace PlatformBusiness.Business
{
    public class StockInSubDetailsTDBL : IStockInSubDetailsTDBL
    {
        /// <summary>
        /// Validation runs before the manager is built, so a rejected DTO causes no database call.
        /// On success the new id is written back into the caller's DTO and also returned.
        /// </summary>
        public int Create(StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            string objStringBuilder = null;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: Create", () => objStockInSubDetailsTD))
                {
                    string data = string.Empty;
                    if (StockInSubDetailsTDRules.IsValid(objStockInSubDetailsTD, out data))
                    {
                        objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                        objStockInSubDetailsTD.Id = objStockInSubDetailsTDDBMgr.Create(objStockInSubDetailsTD);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockInSubDetailsTD.Id;
        }

        /// <summary>
        /// Uses the same rules as Create; the manager's bool is passed back unchanged, and a rule
        /// failure throws instead of returning false.
        /// </summary>
        public bool Update(StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            string objStringBuilder = null;
            Boolean result = false;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: Update", () => objStockInSubDetailsTD))
                {
                    string data = string.Empty;
                    if (StockInSubDetailsTDRules.IsValid(objStockInSubDetailsTD, out data))
                    {
                        objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                        result = objStockInSubDetailsTDDBMgr.Update(objStockInSubDetailsTD);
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

        public StockInSubDetailsTDDTO GetById(int id)
        {
            StockInSubDetailsTDDTO objStockInSubDetailsTDDTO = null;
            // Constructed outside the try, so a constructor exception skips the Exception
            // wrapping.
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();           

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: GetById", () => id))
                {
                    objStockInSubDetailsTDDTO = objStockInSubDetailsTDDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockInSubDetailsTDDTO;
        }

        public List<StockInSubDetailsTDDTO> List()
        {
            List<StockInSubDetailsTDDTO> StockInSubDetailsTDList = null;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // The audit lambda reads StockInSubDetailsTDList, which is null at scope start and
                // holds the manager's list after the assignment below.
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: List", () => StockInSubDetailsTDList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                    StockInSubDetailsTDList = new List<StockInSubDetailsTDDTO>();
                    StockInSubDetailsTDList = objStockInSubDetailsTDDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInSubDetailsTDList;
        }

        /// <summary>
        /// Returns sub-detail rows for one StockInMasterTM id within startDate and endDate, paged
        /// by pageNum and pageSize. All five arguments go to the manager exactly as received; no
        /// check on the date order or page values is made here, so their handling rests with the
        /// data manager.
        /// </summary>
        public List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInMasterTMId(int Id, DateTime startDate, DateTime endDate,int pageNum, int pageSize)
        {
            List<StockInSubDetailsTDDTO> StockInSubDetailsTDList = null;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // This scope reuses the "StockInSubDetailsTD: List" event type, so audit entries
                // from the filtered lists carry the same label as the unfiltered List.
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: List", () => StockInSubDetailsTDList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                    StockInSubDetailsTDList = new List<StockInSubDetailsTDDTO>();
                    StockInSubDetailsTDList = objStockInSubDetailsTDDBMgr.ListStockInSubDetailsTDByStockInMasterTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInSubDetailsTDList;
        }
        /// <summary>
        /// Same pass-through shape as the StockInMasterTM variant, but filtered by a
        /// StockInDetailsTD id; the id, dates and paging reach the manager unchanged.
        /// </summary>
        public List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInDetailsTDId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockInSubDetailsTDDTO> StockInSubDetailsTDList = null;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            string objStringBuilder = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: List", () => StockInSubDetailsTDList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                    StockInSubDetailsTDList = new List<StockInSubDetailsTDDTO>();
                    StockInSubDetailsTDList = objStockInSubDetailsTDDBMgr.ListStockInSubDetailsTDByStockInDetailsTDID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInSubDetailsTDList;
        }
        /// <summary>
        /// Filters by a SubTaxMasterMAS id with the same date range and paging arguments, all
        /// forwarded as received.
        /// </summary>
        public List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDBySubTaxMasterMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockInSubDetailsTDDTO> StockInSubDetailsTDList = null;
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            string objStringBuilder = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: List", () => StockInSubDetailsTDList))
                {
                    objStringBuilder = auditScope.EventType;
                    objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                    StockInSubDetailsTDList = new List<StockInSubDetailsTDDTO>();
                    StockInSubDetailsTDList = objStockInSubDetailsTDDBMgr.ListStockInSubDetailsTDBySubTaxMasterMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInSubDetailsTDList;
        }

        /// <summary>
        /// Deletion skips the rules check; the id goes directly to the manager, whose bool is
        /// returned.
        /// </summary>
        public bool Delete(int id)
        {
            StockInSubDetailsTDDBMgr objStockInSubDetailsTDDBMgr = null;
            Boolean result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"StockInSubDetailsTD: Delete", () => id))
                {
                    objStockInSubDetailsTDDBMgr = new StockInSubDetailsTDDBMgr();
                    result = objStockInSubDetailsTDDBMgr.Delete(id);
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

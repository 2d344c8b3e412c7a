/*
 * Puts validation, Audit.NET auditing and uniform error wrapping around a data-access manager for
 * one record type. The class offers create, update, fetch by key, a full list, three filtered
 * paged lists and delete. Each public method opens an audit scope, builds a fresh
 * StockWOSubDetailsTDDBMgr for that call only, and rethrows any failure as a new Exception that
 * carries the original message and keeps the original as InnerException. Create and Update must
 * pass StockWOSubDetailsTDRules.IsValid before the manager is touched, while the read and delete
 * paths skip validation. No state survives between calls.
 */
using CoreDomain;
using CoreRules;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Declares no fields, so one instance can serve any number of calls; every method creates and
    /// drops its own manager.
    /// </summary>
    public class StockWOSubDetailsTDBL : IStockWOSubDetailsTDBL 
    {
        /// <summary>
        /// Inserts the DTO and writes the key returned by the manager onto the DTO's Id. It returns
        /// that same Id, so the caller's object also ends up holding the new key. Audit.NET reads
        /// the target when the scope starts and again when it ends, so the audit sees the DTO
        /// before the Id is set and again after.
        /// </summary>
        public int Create(StockWOSubDetailsTDDTO objStockWOSubDetailsTD)
        {           
            string logNote = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: Create", () => objStockWOSubDetailsTD))
                {
                    string responceMsg = string.Empty;
                    // IsValid reports why validation failed through responceMsg, and on failure
                    // that text becomes the exception message thrown below.
                    if (StockWOSubDetailsTDRules.IsValid(objStockWOSubDetailsTD, out responceMsg))
                    {
                        objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                        objStockWOSubDetailsTD.Id = objStockWOSubDetailsTDDBMgr.Create(objStockWOSubDetailsTD);
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, the validation exception above included, is replaced by a plain
                // Exception with the same message. Callers that check exception types must
                // therefore look at InnerException. The using block disposes the audit scope as
                // the exception leaves it, before this catch runs.
                throw new Exception(ex.Message, ex);
            }
            return objStockWOSubDetailsTD.Id;
        }

        /// <summary>
        /// Has the same validation gate as Create. Invalid input throws instead of returning, so
        /// false comes back only when the manager's Update itself returns false.
        /// </summary>
        public bool Update(StockWOSubDetailsTDDTO objStockWOSubDetailsTD)
        {
            string logNote = null;
            bool status = false;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: Update", () => objStockWOSubDetailsTD))
                {                   
                    string responceMsg = string.Empty;
                    if (StockWOSubDetailsTDRules.IsValid(objStockWOSubDetailsTD, out responceMsg))
                    {
                        objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                        status = objStockWOSubDetailsTDDBMgr.Update(objStockWOSubDetailsTD);
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }
        /// <summary>
        /// Fetches one record by key with no validation and returns whatever GetByID gives, null
        /// included. The manager is built outside the try, so an exception from its constructor
        /// escapes without the wrapping that failures inside the try get.
        /// </summary>
        public StockWOSubDetailsTDDTO GetById(int id)
        {
            StockWOSubDetailsTDDTO objStockWOSubDetailsTD = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: GetById", () => id))
                {
                    objStockWOSubDetailsTD = objStockWOSubDetailsTDDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWOSubDetailsTD;
        }

	/// <summary>
	/// Returns all records. The audit target reads StockWOSubDetailsTDList, which is null when the
	/// scope opens and holds the fetched list when the scope is disposed, so the audit records the
	/// result rather than the input.
	/// </summary>
	public List<StockWOSubDetailsTDDTO> List()
        {
            List<StockWOSubDetailsTDDTO> StockWOSubDetailsTDList = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
	    string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: List", () => StockWOSubDetailsTDList))
                {
                    logNote = scope.EventType;
                    objStockWOSubDetailsTDDBMgr = new  StockWOSubDetailsTDDBMgr();
                    // The empty list is replaced at once by the manager's result. If List()
                    // returns null, this method returns null, not an empty list.
                    StockWOSubDetailsTDList = new List<StockWOSubDetailsTDDTO>();
                    StockWOSubDetailsTDList = objStockWOSubDetailsTDDBMgr.List();
			           }                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOSubDetailsTDList;
        }

        /// <summary>
        /// Forwards the parent Id, the date bounds and the paging values to the manager, which does
        /// the filtering and paging. The audit event type is the same string that List uses.
        /// </summary>
        public List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDByStockWOTransTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWOSubDetailsTDDTO> StockWOSubDetailsTDList = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: List", () => StockWOSubDetailsTDList))
                {
                    logNote = scope.EventType;
                    objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                    StockWOSubDetailsTDList = new List<StockWOSubDetailsTDDTO>();
                    StockWOSubDetailsTDList = objStockWOSubDetailsTDDBMgr.ListStockWOSubDetailsTDByStockWOTransTMID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOSubDetailsTDList;

        }
		
		 /// <summary>
		 /// Same pattern as the method above, filtered by a different parent key. The manager's
		 /// null or empty result passes through unchanged.
		 /// </summary>
		 public List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDByStockWODetailsTDId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWOSubDetailsTDDTO> StockWOSubDetailsTDList = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: List", () => StockWOSubDetailsTDList))
                {
                    logNote = scope.EventType;
                    objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                    StockWOSubDetailsTDList = new List<StockWOSubDetailsTDDTO>();
                    StockWOSubDetailsTDList = objStockWOSubDetailsTDDBMgr.ListStockWOSubDetailsTDByStockWODetailsTDID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOSubDetailsTDList;

        }
		
		 /// <summary>
		 /// Same pattern again, filtered by a third parent key. A manager failure is rewrapped like
		 /// everywhere else in the class.
		 /// </summary>
		 public List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDBySubTaxMasterMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWOSubDetailsTDDTO> StockWOSubDetailsTDList = null;
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: List", () => StockWOSubDetailsTDList))
                {
                    logNote = scope.EventType;
                    objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                    StockWOSubDetailsTDList = new List<StockWOSubDetailsTDDTO>();
                    StockWOSubDetailsTDList = objStockWOSubDetailsTDDBMgr.ListStockWOSubDetailsTDBySubTaxMasterMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOSubDetailsTDList;

        }

        /// <summary>
        /// Deletes by key without validation and returns the manager's result. Only the id is
        /// audited, so the deleted record's contents are not captured in the audit event.
        /// </summary>
        public bool Delete(int id)
        {
            StockWOSubDetailsTDDBMgr objStockWOSubDetailsTDDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("StockWOSubDetailsTD: Delete", () => id))
                {                                  
                    objStockWOSubDetailsTDDBMgr = new StockWOSubDetailsTDDBMgr();
                    Isdelete = objStockWOSubDetailsTDDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Isdelete;
        }
	}
}

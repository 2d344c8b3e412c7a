/*
 * Sits between callers and StockWOTermsTransTMDBMgr and adds validation, auditing and exception
 * wrapping to each data operation. Every method opens an Audit.NET scope named after the
 * operation, creates a new manager for that call, and turns any failure into a plain Exception
 * whose InnerException is the original. Create and Update must pass
 * StockWOTermsTransTMRules.IsValid first, while reads and Delete go straight to the manager. The
 * unfiltered List takes a date range and optional paging, and the two filtered lists add a parent
 * key.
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
    /// Holds no fields, so calls share nothing and instances are interchangeable.
    /// </summary>
    public class StockWOTermsTransTMBL : IStockWOTermsTransTMBL 
    {
        /// <summary>
        /// Validates, inserts, writes the manager's returned key onto the DTO's Id and returns it.
        /// The audit reads the DTO at scope start and end, so the recorded object shows the Id
        /// being set.
        /// </summary>
        public int Create(StockWOTermsTransTMDTO objStockWOTermsTransTM)
        {           
            string logNote = null;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: Create", () => objStockWOTermsTransTM))
                {
                    string responceMsg = string.Empty;
                    // A false result throws with the rules' message. The catch below rewraps it,
                    // so the caller sees that same message with the validation exception nested
                    // inside.
                    if (StockWOTermsTransTMRules.IsValid(objStockWOTermsTransTM, out responceMsg))
                    {
                        objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
                        objStockWOTermsTransTM.Id = objStockWOTermsTransTMDBMgr.Create(objStockWOTermsTransTM);
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from validation, the manager or the audit scope, is rethrown as a
                // new Exception keeping the original message and holding the original as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            return objStockWOTermsTransTM.Id;
        }

        /// <summary>
        /// Has the same validation gate as Create. Because invalid input throws, false is returned
        /// only when the manager's Update returns false.
        /// </summary>
        public bool Update(StockWOTermsTransTMDTO objStockWOTermsTransTM)
        {
            string logNote = null;
            bool status = false;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: Update", () => objStockWOTermsTransTM))
                {                   
                    string responceMsg = string.Empty;
                    if (StockWOTermsTransTMRules.IsValid(objStockWOTermsTransTM, out responceMsg))
                    {
                        objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
                        status = objStockWOTermsTransTMDBMgr.Update(objStockWOTermsTransTM);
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
        /// Reads one record by key with no validation and passes through the manager's result, null
        /// included. The manager is constructed before the try, so a constructor failure is not
        /// wrapped.
        /// </summary>
        public StockWOTermsTransTMDTO GetById(int id)
        {
            StockWOTermsTransTMDTO objStockWOTermsTransTM = null;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: GetById", () => id))
                {
                    objStockWOTermsTransTM = objStockWOTermsTransTMDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWOTermsTransTM;
        }

	/// <summary>
	/// Page number and page size default to 0 and are forwarded with the dates unchanged. What a 0
	/// value means is decided by the manager. The audit target is the result list, null at scope
	/// start and the fetched list at scope end.
	/// </summary>
	public List<StockWOTermsTransTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockWOTermsTransTMDTO> StockWOTermsTransTMList = null;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
	    string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: List", () => StockWOTermsTransTMList))
                {
                    logNote = scope.EventType;
                    objStockWOTermsTransTMDBMgr = new  StockWOTermsTransTMDBMgr();
                    // This empty list is overwritten by the manager's return value, so a null from
                    // the manager is returned as null.
                    StockWOTermsTransTMList = new List<StockWOTermsTransTMDTO>();
                    StockWOTermsTransTMList = objStockWOTermsTransTMDBMgr.List(startDate, endDate, pageNum, pageSize);
			           }                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTermsTransTMList;
        }

        /// <summary>
        /// Filters by the given parent Id within the date range, and the manager does the filtering
        /// and paging. It shares the "StockWOTermsTransTM: List" audit event type with the other
        /// list methods.
        /// </summary>
        public List<StockWOTermsTransTMDTO> ListStockWOTermsTransTMByStockWOTransTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWOTermsTransTMDTO> StockWOTermsTransTMList = null;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: List", () => StockWOTermsTransTMList))
                {
                    logNote = scope.EventType;
                    objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
                    StockWOTermsTransTMList = new List<StockWOTermsTransTMDTO>();
                    StockWOTermsTransTMList = objStockWOTermsTransTMDBMgr.ListStockWOTermsTransTMByStockWOTransTMID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTermsTransTMList;

        }
		
		 /// <summary>
		 /// Same pattern as the method above, keyed on a different parent Id.
		 /// </summary>
		 public List<StockWOTermsTransTMDTO> ListStockWOTermsTransTMByDeliveryTermsMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWOTermsTransTMDTO> StockWOTermsTransTMList = null;
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: List", () => StockWOTermsTransTMList))
                {
                    logNote = scope.EventType;
                    objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
                    StockWOTermsTransTMList = new List<StockWOTermsTransTMDTO>();
                    StockWOTermsTransTMList = objStockWOTermsTransTMDBMgr.ListStockWOTermsTransTMByDeliveryTermsMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTermsTransTMList;

        }

        /// <summary>
        /// Deletes by key with no validation and returns the manager's result. Only the id is
        /// audited, not the record's contents.
        /// </summary>
        public bool Delete(int id)
        {
            StockWOTermsTransTMDBMgr objStockWOTermsTransTMDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("StockWOTermsTransTM: Delete", () => id))
                {                                  
                    objStockWOTermsTransTMDBMgr = new StockWOTermsTransTMDBMgr();
                    Isdelete = objStockWOTermsTransTMDBMgr.Delete(id);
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

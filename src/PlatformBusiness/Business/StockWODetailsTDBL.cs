/*
 * Handles StockWODetailsTD rows: each DTO is checked with CoreRules.StockWODetailsTDRules, and
 * persistence and queries go to a new StockWODetailsTDDBMgr created in each call. Each operation
 * runs inside an Audit.NET scope whose target lambda supplies the DTO, id or result list. Any
 * exception is rethrown as a new Exception with the same message and the original as
 * InnerException. CreateCustom inserts a batch one row at a time, while the list methods pass
 * their filter values to the matching data manager query and return its list unchanged. No cache
 * is read or cleared anywhere in this class.
 */
namespace PlatformBusiness.Business
{
    using System.Collections.Generic;
    using CoreDomain;
    using PlatformDataAccess.DataAccessMgr;
    using System;
    using PlatformBaseLibrary;
    using Audit.Core;

    public class StockWODetailsTDBL : IStockWODetailsTDBL
    {
       

        /// <summary>
        /// Validates and inserts rows in list order, writing each returned id into its element so
        /// the caller's list carries the new ids, and returns 1 once the loop finishes. An empty
        /// list makes no data manager calls and still returns 1. A null list throws
        /// NullReferenceException at Count, which the catch wraps.
        /// </summary>
        public int CreateCustom(List<CoreDomain.StockWODetailsTDDTO> objStockWODetailsTD)
        {
            string Result = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            try
            {
                // The lambda returns the same list instance the loop updates, so what the scope
                // can record at its end includes the ids written into the rows.
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: Create",
                                             () => objStockWODetailsTD,
                                              extra: null))
                {
                    string reason = string.Empty;
                    for (int i = 0; i < objStockWODetailsTD.Count; i++)
                    {
                        // Each row is validated just before its own insert. If row 3 of 5 fails,
                        // rows 1 and 2 have already been passed to Create, nothing here undoes
                        // them, and the thrown reason describes only row 3.
                        if (CoreRules.StockWODetailsTDRules.IsValid(objStockWODetailsTD[i], out reason))
                        {
                            StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                            objStockWODetailsTD[i].Id = StockWODetailsTDDBMgr.Create(objStockWODetailsTD[i]);
                        }
                        else
                        {
                            throw new Exception(reason);
                        }
                    }
                    
                }

            }
            catch (Exception ex)
            {
                // Catches the per-row validation exception as well, so callers get the failing
                // row's reason as the message, with the original as InnerException.
                throw new Exception(ex.Message, ex);
            }

            return 1 ;
        }

        /// <summary>
        /// Single-row form of CreateCustom: it validates, inserts, stores the new id in the DTO and
        /// returns it. An invalid row throws before any database call.
        /// </summary>
        public int Create(CoreDomain.StockWODetailsTDDTO objStockWODetailsTD)
        {
            string Result = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: Create",
                                             () => objStockWODetailsTD,
                                              extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockWODetailsTDRules.IsValid(objStockWODetailsTD, out reason))
                    {
                        StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                        objStockWODetailsTD.Id = StockWODetailsTDDBMgr.Create(objStockWODetailsTD);
                    }
                    else
                    {
                        throw new Exception(reason);
                    }
                }

            }
            catch (Exception ex)
            {
                // The validation exception thrown above is caught here as well and rethrown with
                // the same message.
                throw new Exception(ex.Message, ex);
            }

            return objStockWODetailsTD.Id;
        }



        /// <summary>
        /// Returns the data manager's bool unchanged. A row that fails validation throws with the
        /// rule's reason and never reaches Update.
        /// </summary>
        public bool Update(CoreDomain.StockWODetailsTDDTO objStockWODetailsTD)
        {
            string Result = null;

            bool Result1 = false;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockWODetailsTD: Update",
                                            () => objStockWODetailsTD,
                                             extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockWODetailsTDRules.IsValid(objStockWODetailsTD, out reason))
                    {
                        StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                        Result1 = StockWODetailsTDDBMgr.Update(objStockWODetailsTD);
                    }
                    else
                    {
                        throw new Exception(reason);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result1;

        }

        /// <summary>
        /// Passes the id to GetByID and returns its result unchanged.
        /// </summary>
        public CoreDomain.StockWODetailsTDDTO GetById(int id)
        {
            CoreDomain.StockWODetailsTDDTO StockWODetailsTDObj = null;

            // Constructed before the try block, so a failure in this constructor escapes unwrapped
            // and before the audit scope is created.
            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: GetById",
                                             () => id,
                                              extra: null))
                {
                    StockWODetailsTDObj = StockWODetailsTDDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDObj;

        }

        /// <summary>
        /// Returns exactly what StockWODetailsTDDBMgr.List returns, including null if that is what
        /// it yields.
        /// </summary>
        public List<CoreDomain.StockWODetailsTDDTO> List()

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                // The lambda closes over StockWODetailsTDList, so when the scope ends it reads the
                // list assigned inside the block rather than the initial null.
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }



        /// <summary>
        /// Passes RefId and DocType unchanged to the data manager and returns its list. The audit
        /// event type is the shared "StockWODetailsTD: List" string, which each list method in this
        /// class uses.
        /// </summary>
        public List<CoreDomain.StockWODetailsTDDTO> ListGetByRefId(int RefId, String DocType)

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.ListGetByRefId(RefId, DocType);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }

        public List<CoreDomain.StockWODetailsTDDTO> ListStockWODetailsTDByStockWOTransTMId(int Id, DateTime startDate, DateTime endDate, Int32 pageNum, Int32 pageSize)

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.ListStockWODetailsTDByStockWOTransTMID(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }

        /// <summary>
        /// Passes the id, date range and paging values to ListStockWODetailsTDByPackSizeMASID.
        /// Filtering and paging happen in that query; this method adds only the audit scope and
        /// exception wrapping.
        /// </summary>
        public List<CoreDomain.StockWODetailsTDDTO> ListStockWODetailsTDByPackSizeMASId(int Id, DateTime startDate, DateTime endDate, Int32 pageNum, Int32 pageSize)

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.ListStockWODetailsTDByPackSizeMASID(Id, startDate,endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }
        /// <summary>
        /// Same shape as the PackSizeMAS query: the id, date range and paging values go to
        /// ListStockWODetailsTDByHSNMASID, and its list is returned unchanged.
        /// </summary>
        public List<CoreDomain.StockWODetailsTDDTO> ListStockWODetailsTDByHSNMASId(int Id, DateTime startDate, DateTime endDate, Int32 pageNum, Int32 pageSize)

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.ListStockWODetailsTDByHSNMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }
        /// <summary>
        /// Same shape again: the id, date range and paging values go to
        /// ListStockWODetailsTDByTaxMASID, and its list is returned unchanged.
        /// </summary>
        public List<CoreDomain.StockWODetailsTDDTO> ListStockWODetailsTDByTaxMASId(int Id, DateTime startDate, DateTime endDate, Int32 pageNum, Int32 pageSize)

        {
            List<CoreDomain.StockWODetailsTDDTO> StockWODetailsTDList = null;

            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockWODetailsTD: List",
                                             () => StockWODetailsTDList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = new List<CoreDomain.StockWODetailsTDDTO>();
                    StockWODetailsTDList = StockWODetailsTDDBMgr.ListStockWODetailsTDByTaxMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWODetailsTDList;

        }

        /// <summary>
        /// Deletes through the data manager and returns its bool. Unlike the stock reason deletes,
        /// there is no cache step afterwards.
        /// </summary>
        public bool Delete(int id)
        {
            StockWODetailsTDDBMgr StockWODetailsTDDBMgr = null;

            bool Result = false;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockWODetailsTD: Delete",
                                            () => id,
                                             extra: null))
                {
                    StockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    Result = StockWODetailsTDDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;

        }

    }
}

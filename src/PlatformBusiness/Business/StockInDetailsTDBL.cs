/*
 * Business-layer service for stock-in detail records. Write methods first check each DTO with
 * StockInDetailsTDRules and only then pass it to a new StockInDetailsTDDBMgr. Read and delete
 * methods forward straight to that manager. Every public method runs its work inside an Audit.NET
 * AuditScope whose target getter supplies the DTO, id or result list being audited. Any exception,
 * including a failed validation, is thrown again as a new Exception with the same Message and the
 * original as InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System.Text.Json;

namespace PlatformBusiness.Business
{
    public class StockInDetailsTDBL : IStockInDetailsTDBL
    {
        /// <summary>
        /// Evaluated separately for each instance at construction, through the platform data
        /// factory.
        /// </summary>
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();

        /// <summary>
        /// Static, so one value is shared by every instance of this class in the process.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;

        public static AppCache obj;

        /// <summary>
        /// Validates and inserts the items one at a time in list order, writing each generated Id
        /// back onto its DTO. The method always returns 1 whatever the count, including for an
        /// empty list. With three items where the second fails validation, the first has already
        /// been passed to Create and has its Id, the exception carries the second item's message,
        /// and the third is never touched. Nothing here undoes earlier inserts.
        /// </summary>
        public int CreateCustom(List<StockInDetailsTDDTO> objStockInDetailsTD)
        {

            String traceInfo = String.Empty;
            StockInDetailsTDDBMgr objDB = null;

            try
            {
                // The target getter closes over the list, so the audit event sees the same DTO
                // objects whose Id values are filled in by the loop.
                using (var audit = AuditScope.Create("StockInDetailsTD: Create", () => objStockInDetailsTD))
                {
                    string message = string.Empty;
                    for (var i = 0; i < objStockInDetailsTD.Count; i++)
                    {
                        if (StockInDetailsTDRules.IsValid(objStockInDetailsTD[i], out message))
                        {
                            // A new data manager is created for each item rather than shared
                            // across the loop.
                            objDB = new StockInDetailsTDDBMgr();
                            objStockInDetailsTD[i].Id = objDB.Create(objStockInDetailsTD[i]);
                        }
                        else
                        {
                            // The rules' message becomes the exception text, and the catch below
                            // keeps it as the outer Message.
                            throw new Exception(message);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Rewrapping keeps the caller-visible Message unchanged and puts the original
                // exception, with its own stack trace, in InnerException.
                throw new Exception(ex.Message, ex);
            }

            return 1;
        }

        /// <summary>
        /// Returns the Id the data manager assigned. Because validation failure throws, a returned
        /// value always comes from a completed Create call.
        /// </summary>
        public int Create(StockInDetailsTDDTO objStockInDetailsTD)
        {

            String traceInfo = String.Empty;
            StockInDetailsTDDBMgr objDB = null;

            try
            {
                // Audit.NET calls the target getter when the scope starts and again when it is
                // saved, so the saved state can include the Id set inside the block.
                using (var audit = AuditScope.Create("StockInDetailsTD: Create", () => objStockInDetailsTD))
                {
                    string message = string.Empty;
                    if (StockInDetailsTDRules.IsValid(objStockInDetailsTD, out message))
                    {
                        objDB = new StockInDetailsTDDBMgr();
                        objStockInDetailsTD.Id = objDB.Create(objStockInDetailsTD);
                    }
                    else
                    {
                        throw new Exception(message);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objStockInDetailsTD.Id;
        }

        /// <summary>
        /// A false result can only come from the data manager, because invalid input throws instead
        /// of returning false.
        /// </summary>
        public bool Update(StockInDetailsTDDTO objStockInDetailsTD)
        {

            String traceInfo = String.Empty;
            bool IsUpdated = false;
            StockInDetailsTDDBMgr objDB = null;

            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: Update", () => objStockInDetailsTD))
                {
                    string message = string.Empty;
                    if (StockInDetailsTDRules.IsValid(objStockInDetailsTD, out message))
                    {
                        objDB = new StockInDetailsTDDBMgr();
                        IsUpdated = objDB.Update(objStockInDetailsTD);
                    }
                    else
                    {
                        throw new Exception(message);
                    }
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return IsUpdated;
        }

        /// <summary>
        /// The manager is constructed before the try, so an exception from its constructor escapes
        /// without being rewrapped.
        /// </summary>
        public StockInDetailsTDDTO GetById(int id)
        {
            StockInDetailsTDDTO objStockInDetailsTD = null;
            StockInDetailsTDDBMgr objDB = new StockInDetailsTDDBMgr();
            try
            {
                // Only the id is audited, not the record returned.
                using (var audit = AuditScope.Create("StockInDetailsTD: GetById", () => id))
                {
                    objStockInDetailsTD = objDB.GetByID(id);
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockInDetailsTD;
        }

        /// <summary>
        /// The audit target getter reads the local variable, so it yields null at scope start and
        /// the manager's list when the scope closes.
        /// </summary>
        public List<StockInDetailsTDDTO> List()
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }



        /// <summary>
        /// Uses the same "StockInDetailsTD: List" event name as List, so audit entries from the two
        /// methods share one event type.
        /// </summary>
        public List<StockInDetailsTDDTO> ListStockInDetailsTDByStockInMasterTMId(int Id)
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.ListStockInDetailsTDByStockInMasterTMID(Id);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }

        /// <summary>
        /// The pack-size id, date range and paging values go to the data manager unchanged. This
        /// layer checks none of them, so any range or bounds rules are the manager's.
        /// </summary>
        public List<StockInDetailsTDDTO> ListStockInDetailsTDByPackSizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.ListStockInDetailsTDByPackSizeMASID(Id,
                        startDate, endDate, pageNum, pageSize);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }

        /// <summary>
        /// Same flow as the pack-size listing, filtered by the HSN id instead.
        /// </summary>
        public List<StockInDetailsTDDTO> ListStockInDetailsTDByHSNMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.ListStockInDetailsTDByHSNMASID(Id,
                        startDate, endDate, pageNum, pageSize);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }

        /// <summary>
        /// Same flow as the pack-size listing, filtered by the tax id instead.
        /// </summary>
        public List<StockInDetailsTDDTO> ListStockInDetailsTDByTaxMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.ListStockInDetailsTDByTaxMASID(Id,
                        startDate, endDate, pageNum, pageSize);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }

        /// <summary>
        /// Same flow as the pack-size listing, filtered by the stock-reason id instead.
        /// </summary>
        public List<StockInDetailsTDDTO> ListStockInDetailsTDByStockReasonMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            string eventId = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            StockInDetailsTDDBMgr objDB = null;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: List", () => StockInDetailsTDList))
                {
                    eventId = audit.EventType;
                    objDB = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = new List<StockInDetailsTDDTO>();
                    StockInDetailsTDList = objDB.ListStockInDetailsTDByStockReasonMASID(Id,
                        startDate, endDate, pageNum, pageSize);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInDetailsTDList;
        }


        /// <summary>
        /// Returns the data manager's result directly. No rules check runs before deleting, and the
        /// audit records only the id.
        /// </summary>
        public bool Delete(int id)
        {

            StockInDetailsTDDBMgr objDB = null;
            bool value = false;
            try
            {
                using (var audit = AuditScope.Create("StockInDetailsTD: Delete", () => id))
                {
                    objDB = new StockInDetailsTDDBMgr();
                    value = objDB.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return value;
        }
    }
}

/*
 * Handles stock reason records: it checks each DTO with CoreRules.StockReasonMASRules, hands
 * persistence to StockReasonMASDBMgr, and wraps each public method in an Audit.NET scope. Before a
 * write, CreateCustom and UpdateCustom read the list cached in Redis under "StockReasonMAS",
 * falling back to AppCache.StockReasonList, to find a matching name in the same hospital and
 * branch. After a write, they null AppCache.StockReasonList, and so do DeleteCustom and Active.
 * ListCustom reads through that same cache path, while Create, Update, GetById and List call the
 * data manager without touching either cache. Each caught exception is rethrown as a new Exception
 * with the same message and the original as InnerException.
 */
namespace PlatformBusiness.Business
{
        using CoreDomain;
        using PlatformBaseLibrary;
        using PlatformDataAccess.DataAccessMgr;
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using Audit.Core;

       

public class StockReasonMASBL : IStockReasonMASBL

    {

        #region Redis Implementation-------------------
        /// <summary>
        /// Static, so all instances share it; each constructor call replaces it with a new
        /// CacheService built from redisCacheURL, and the most recently constructed instance
        /// decides which client every instance uses.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Reassigned with a new AppCache, built from the same connection string, just before each
        /// access to the static AppCache.StockReasonList in this class.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Field initialisers run before the constructor body, so the connection string is already
        /// set when the constructor builds the shared cache client.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public StockReasonMASBL()
        {
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }

        #endregion

        /// <summary>
        /// Returns "Already" when the cached list holds a matching entry; otherwise it returns the
        /// data manager's Create result as a string, so a result of 42 comes back as "42". A DTO
        /// that fails validation throws, with the rule's reason as the message.
        /// </summary>
        public string CreateCustom(CoreDomain.StockReasonMASDTO objStockReasonMAS)

        {
            string Result = null;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

           

            List<CoreDomain.StockReasonMASDTO> templist = null;

            string Result1;
            try
            {
                // The target lambda closes over the DTO, so the audit records the object as it
                // stands when the scope reads it; leaving the using block disposes the scope and
                // ends the event.
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: Create",
                                             () => objStockReasonMAS,
                                              extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockReasonMASRules.IsValid(objStockReasonMAS, out reason))
                    {
                        // Redis is checked first, and a null result falls back to the static
                        // AppCache.StockReasonList, so the duplicate check uses whichever list is
                        // available.
                        templist = cache.GetData<List<CoreDomain.StockReasonMASDTO>>("StockReasonMAS");
                        obj = new AppCache(redisCacheURL);
                        templist = templist == null ? AppCache.StockReasonList : templist;
                        // Counts cached entries with the same ReasonName, HospitalId and BranchId
                        // whose IsDeleted is true; the == on strings is ordinal and
                        // case-sensitive. If templist is still null after the fallback, Where
                        // throws ArgumentNullException, which the catch wraps.
                        var check = templist.Where(srl => (srl.ReasonName == objStockReasonMAS.ReasonName && srl.IsDeleted == true && srl.HospitalId == objStockReasonMAS.HospitalId && srl.BranchId == objStockReasonMAS.BranchId))
                                        .Select(srl => srl.ReasonName).Count();

                        // One matching entry gives check = 1, and the method returns "Already"
                        // without calling the database.
                        if (check > 0)
                        {
                            Result1 = "Already";
                        }
                        else
                        {
                            StockReasonMASDBMgr = new StockReasonMASDBMgr();
                            Result1 = Convert.ToString(StockReasonMASDBMgr.Create(objStockReasonMAS));
                            obj = new AppCache(redisCacheURL);
                            // Runs only after a successful insert. It empties the static list,
                            // while the Redis key read above is not written by this method.
                            AppCache.StockReasonList = null;
                            templist = AppCache.StockReasonList;
                        }
                    }
                    else
                    {
                        throw new Exception(reason);
                    }
                }

            }
            catch (Exception ex)
            {
                // Also catches the validation exception thrown above, so callers see the rule's
                // reason as the message, with the original exception kept as InnerException.
                throw new Exception(ex.Message, ex);
            }

            return Result1;
        }

        /// <summary>
        /// Follows the same flow as CreateCustom, but the duplicate check skips the record being
        /// edited. On success, the bool from the data manager comes back as "True" or "False"
        /// through Convert.ToString.
        /// </summary>
        public string UpdateCustom(CoreDomain.StockReasonMASDTO objStockReasonMAS)
        {
            string Result = null;

            bool Result1 = false;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            List<CoreDomain.StockReasonMASDTO> templist = null;

            string Result2;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockReasonMAS: Update",
                                            () => objStockReasonMAS,
                                             extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockReasonMASRules.IsValid(objStockReasonMAS, out reason))
                    {
                        templist = cache.GetData<List<CoreDomain.StockReasonMASDTO>>("StockReasonMAS");
                        obj = new AppCache(redisCacheURL);
                        templist = templist == null ? AppCache.StockReasonList : templist;
                        // The Id != condition stops the edited record from matching itself.
                        // Editing Id 5 without changing its name finds only entry 5, which is
                        // excluded, so check is 0 and the update proceeds.
                        var check = templist.Where(srl => (srl.ReasonName == objStockReasonMAS.ReasonName && srl.Id!= objStockReasonMAS.Id && srl.IsDeleted == true && srl.HospitalId == objStockReasonMAS.HospitalId && srl.BranchId == objStockReasonMAS.BranchId))
                                        .Select(srl => srl.ReasonName).Count();

                        if (check > 0)
                        {
                            Result2 = "Already";
                        }
                        else
                        {
                            StockReasonMASDBMgr = new StockReasonMASDBMgr();
                            Result2 = Convert.ToString(StockReasonMASDBMgr.Update(objStockReasonMAS));
                            obj = new AppCache(redisCacheURL);
                            // Clears the static list after the update, as CreateCustom does after
                            // an insert.
                            AppCache.StockReasonList = null;
                            templist = AppCache.StockReasonList;
                        }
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

            return Result2;

        }

        /// <summary>
        /// Reads straight from the data manager with no cache lookup and returns whatever GetByID
        /// yields for the id.
        /// </summary>
        public CoreDomain.StockReasonMASDTO GetByIdCustom(int id)
        {
            CoreDomain.StockReasonMASDTO StockReasonMASObj = null;

            // Built before the try block, so an exception from this constructor escapes unwrapped
            // and before any audit scope exists.
            StockReasonMASDBMgr StockReasonMASDBMgr = new StockReasonMASDBMgr();

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: GetById",
                                             () => id,
                                              extra: null))
                {
                    StockReasonMASObj = StockReasonMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockReasonMASObj;

        }

        /// <summary>
        /// Returns the Redis list when present, else AppCache.StockReasonList; StockReasonMASDBMgr
        /// is not called here.
        /// </summary>
        public List<CoreDomain.StockReasonMASDTO> ListCustom()
        {
            List<CoreDomain.StockReasonMASDTO> StockReasonMASList = null;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            string auditStatus = null;

            try
            {
                // The lambda reads StockReasonMASList each time Audit.NET evaluates it, so at the
                // end of the scope it sees the list assigned inside the block rather than the
                // initial null.
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: List",
                                             () => StockReasonMASList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;

                    StockReasonMASList = cache.GetData<List<CoreDomain.StockReasonMASDTO>>("StockReasonMAS");
                    obj = new AppCache(redisCacheURL);
                    StockReasonMASList = StockReasonMASList == null ? AppCache.StockReasonList : StockReasonMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockReasonMASList;

        }

        /// <summary>
        /// Deletes through the data manager, then nulls AppCache.StockReasonList, the same cache
        /// step the Custom writes use.
        /// </summary>
        public bool DeleteCustom(int id)
        {
            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            bool Result = false;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockReasonMAS: Delete",
                                            () => id,
                                             extra: null))
                {
                    StockReasonMASDBMgr = new StockReasonMASDBMgr();
                    Result = StockReasonMASDBMgr.Delete(id);
                    obj = new AppCache(redisCacheURL);
                    // Runs whether Delete returned true or false; only an exception skips it.
                    AppCache.StockReasonList = null;
                    var check1 = AppCache.StockReasonList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;

        }

        /// <summary>
        /// Passes the id and status flag to the data manager's Active and returns its bool, then
        /// clears the static list as DeleteCustom does.
        /// </summary>
        public bool Active(int id, Boolean Status)
        {
            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            bool Result = false;

            try
            {
                // Uses the event type "StockReasonMAS: Delete", the same string DeleteCustom uses,
                // so status changes and deletes share one event type in audit records.
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockReasonMAS: Delete",
                                            () => id,
                                             extra: null))
                {
                    StockReasonMASDBMgr = new StockReasonMASDBMgr();
                    Result = StockReasonMASDBMgr.Active(id, Status);
                    obj = new AppCache(redisCacheURL);
                    AppCache.StockReasonList = null;
                    var check1 = AppCache.StockReasonList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;

        }



        /// <summary>
        /// Validates and inserts without the duplicate check or any cache step. It writes the data
        /// manager's id into the caller's DTO and returns that id.
        /// </summary>
        public int Create(CoreDomain.StockReasonMASDTO objStockReasonMAS)
        {
            string Result = null;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: Create",
                                             () => objStockReasonMAS,
                                              extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockReasonMASRules.IsValid(objStockReasonMAS, out reason))
                    {
                        StockReasonMASDBMgr = new StockReasonMASDBMgr();
                        objStockReasonMAS.Id = StockReasonMASDBMgr.Create(objStockReasonMAS);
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

            return objStockReasonMAS.Id;
        }

        /// <summary>
        /// Validates and updates without the duplicate check or any cache step, returning the data
        /// manager's bool directly.
        /// </summary>
        public bool Update(CoreDomain.StockReasonMASDTO objStockReasonMAS)
        {
            string Result = null;

            bool Result1 = false;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockReasonMAS: Update",
                                            () => objStockReasonMAS,
                                             extra: null))
                {
                    string reason = string.Empty;
                    if (CoreRules.StockReasonMASRules.IsValid(objStockReasonMAS, out reason))
                    {
                        StockReasonMASDBMgr = new StockReasonMASDBMgr();
                        Result1 = StockReasonMASDBMgr.Update(objStockReasonMAS);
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

        public CoreDomain.StockReasonMASDTO GetById(int id)
        {
            CoreDomain.StockReasonMASDTO StockReasonMASObj = null;

            StockReasonMASDBMgr StockReasonMASDBMgr = new StockReasonMASDBMgr();

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: GetById",
                                             () => id,
                                              extra: null))
                {
                    StockReasonMASObj = StockReasonMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockReasonMASObj;

        }

        /// <summary>
        /// Loads records from the data manager and bypasses both the Redis and the AppCache list,
        /// unlike ListCustom.
        /// </summary>
        public List<CoreDomain.StockReasonMASDTO> List()

        {
            List<CoreDomain.StockReasonMASDTO> StockReasonMASList = null;

            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            string auditStatus = null;

            try
            {
                using (AuditScope auditScope =
                 Audit.Core.AuditScope.Create("StockReasonMAS: List",
                                             () => StockReasonMASList,
                                              extra: null))
                {
                    auditStatus = auditScope.EventType;
                    StockReasonMASDBMgr = new StockReasonMASDBMgr();
                    StockReasonMASList = new List<CoreDomain.StockReasonMASDTO>();
                    StockReasonMASList = StockReasonMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockReasonMASList;

        }

        public bool Delete(int id)
        {
            StockReasonMASDBMgr StockReasonMASDBMgr = null;

            bool Result = false;

            try
            {
                using (AuditScope auditScope =
                Audit.Core.AuditScope.Create("StockReasonMAS: Delete",
                                            () => id,
                                             extra: null))
                {
                    StockReasonMASDBMgr = new StockReasonMASDBMgr();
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

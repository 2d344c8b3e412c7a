/*
 * Business logic for row master records: it validates input, checks for duplicate names and
 * dependent boxes or items, and calls RowMASDBMgr for database reads and writes. Cached lookups
 * first read a keyed list ("Row", "Box", "Room", "Store", "Rack", "ItemStoreMapping") from the
 * Redis-backed CacheService. When the key returns null, the lookup falls back to the matching
 * static AppCache list, after an AppCache is built. After their database write, the custom write
 * methods set AppCache.RowList to null. Every method runs inside an Audit.NET scope and rethrows
 * any exception wrapped in a new Exception carrying the same message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using Audit.Core;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
namespace PlatformBusiness.Business
{
    public class RowMASBL : IRowMASBL
    {
        /// <summary>
        /// Static, so every instance shares it; each constructor call replaces it with a new
        /// CacheService for all existing instances as well.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Holds the most recent AppCache built just before the code reads AppCache's static lists
        /// or sets AppCache.RowList.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Read once per instance from DataFactory and used both for the CacheService built in the
        /// constructor and for every AppCache built in the methods.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public RowMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        #region Custom Methods

        /// <summary>
        /// Returns "Already" when a matching row exists, otherwise the database result as text,
        /// e.g. a new id of 12 becomes "12". Invalid input throws with the rule's message, and that
        /// exception is then wrapped again by the outer catch.
        /// </summary>
        public string CreateCustom(RowMASDTO objRowMAS)
        {
            string ipAddress = null;
            List<RowMASDTO> RowList = null;
            string Result = null;
            RowMASDBMgr dbMgr;
            try
            {
                // The target getter closes over objRowMAS, so the audit reads the DTO through it
                // rather than through a copy taken here.
                using (AuditScope.Create("RowMAS: Create", () => objRowMAS, ipAddress))
                {
                    string ErrorMsg = string.Empty;
                    // RowMASRules fills ErrorMsg when validation fails; that text becomes the
                    // exception message thrown below.
                    if (RowMASRules.IsValid(objRowMAS, out ErrorMsg))
                    {
                        RowList = cache.GetData<List<RowMASDTO>>("Row");
                        obj = new AppCache(redisCacheURL);
                        // A cache miss (null) falls back to AppCache.RowList; if that is also
                        // null, the Where call below throws and the catch wraps the error.
                        RowList = RowList == null ? AppCache.RowList : RowList;
                        // Counts rows with the same name ignoring case ("Row A" matches "row a"),
                        // the same store, hospital and branch, and IsDeleted set to true. A row
                        // whose Name is null makes ToLower throw.
                        var RowMas = RowList.Where(rl => rl.Name.ToLower() == objRowMAS.Name.ToLower() && rl.IsDeleted == true && rl.StoreId == objRowMAS.StoreId && rl.HospitalId == objRowMAS.HospitalId && rl.BranchId == objRowMAS.BranchId).Select(rl => rl.Name).ToList().Count();
                        if (RowMas > 0)
                        {
                            Result = "Already";
                        }
                        else
                        {
                            dbMgr = new RowMASDBMgr();
                            Result = Convert.ToString(dbMgr.Create(objRowMAS));
                            obj = new AppCache(redisCacheURL);
                            // After the write, AppCache.RowList is set to null and then read back.
                            // The Redis "Row" entry is not changed anywhere in this method.
                            AppCache.RowList = null;
                            List<RowMASDTO> RowListinCache = AppCache.RowList;
                        }
                    }
                    else
                    {
                        throw new Exception(ErrorMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result;
        }
        /// <summary>
        /// Follows CreateCustom, except that the duplicate check skips the record's own Id, so
        /// saving a row under its current name is not reported as "Already". On success,
        /// dbMgr.Update's result is returned as text, "True" or "False".
        /// </summary>
        public string UpdateCustom(RowMASDTO objRowMAS)
        {
            string ipAddress = null;
            List<RowMASDTO> RowList = null;
            string Result1 = null;
            RowMASDBMgr dbMgr;
            try
            {
                using (AuditScope.Create("RowMAS: Update", () => objRowMAS, ipAddress))
                {
                    string ErrorMsg = string.Empty;
                    if (RowMASRules.IsValid(objRowMAS, out ErrorMsg))
                    {
                        RowList = cache.GetData<List<RowMASDTO>>("Row");
                        obj = new AppCache(redisCacheURL);
                        RowList = RowList == null ? AppCache.RowList : RowList;
                        // Same name, store, hospital, branch and IsDeleted test as in
                        // CreateCustom, plus rl.Id != objRowMAS.Id, so another row already holding
                        // the name yields "Already".
                        var Row = RowList.Where(rl => rl.Name.ToLower() == objRowMAS.Name.ToLower() && rl.StoreId == objRowMAS.StoreId && rl.HospitalId == objRowMAS.HospitalId && rl.BranchId == objRowMAS.BranchId && rl.IsDeleted == true && rl.Id != objRowMAS.Id).Select(rl => rl.Name).ToList().Count();
                        if (Row > 0)
                        {
                            Result1 = "Already";
                        }
                        else
                        {
                            dbMgr = new RowMASDBMgr();
                            Result1 = Convert.ToString(dbMgr.Update(objRowMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.RowList = null;
                            List<RowMASDTO> RowListinCache = AppCache.RowList;
                        }
                    }
                    else
                    {
                        throw new Exception(ErrorMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result1;
        }
        /// <summary>
        /// Builds a display list of rows that carries the store, room and rack names looked up by
        /// id, plus a running number. All four lists come from cache keys, with AppCache as the
        /// fallback.
        /// </summary>
        public IEnumerable<Object> ListCustom()
        {
            List<RowMASDTO> RowMASList = null;
            List<RoomMASDTO> RoomMASList = null;
            List<StoreMASDTO> StoreList = null;
            IEnumerable<Object> FinalRow = null;
            string ipAddress = null;
            List<RackMASDTO> RackMASList = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    Result = auditScope.EventType;
                    RoomMASList = cache.GetData<List<RoomMASDTO>>("Room");
                    StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                    RowMASList = cache.GetData<List<RowMASDTO>>("Row");
                    RackMASList = cache.GetData<List<RackMASDTO>>("Rack");
                    obj = new AppCache(redisCacheURL);
                    RoomMASList = RoomMASList == null ? AppCache.RoomList : RoomMASList;
                    StoreList = StoreList == null ? AppCache.StoreList : StoreList;
                    RowMASList = RowMASList == null ? AppCache.RowList : RowMASList;
                    RackMASList = RackMASList == null ? AppCache.RackList : RackMASList;
                    // Because the query below is deferred, count is captured and incremented only
                    // while the result is enumerated. Three rows give Counts 1, 2, 3, and
                    // enumerating the same result again continues at 4, 5, 6.
                    var count = 1;
                    // The query runs when the caller enumerates it, after the audit scope has
                    // ended and outside this try/catch, so lookup errors then reach the caller
                    // unwrapped.
                    FinalRow = from ro in RowMASList
                               select new
                               {
                                   Counts = count++,
                                   ro.Id,
                                   ro.Name,
                                   ro.BranchId,
                                   ro.HospitalId,
                                   Storename = String.Join(",",
            (from sl in StoreList
             where sl.Id == ro.StoreId
             select sl.Name)),
                                   Roomname = String.Join(",", (from rl in RoomMASList
                                                                where rl.Id == ro.RoomId
                                                                select rl.Name)),
                                   RackName = String.Join(",", (from rl in RackMASList
                                                                where rl.Id == ro.RackId
                                                                select rl.Name)),
                                   ro.IsActive
                               };
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return FinalRow;
        }
        /// <summary>
        /// Returns "Box" when an active box points at this row, otherwise "Item" when an item
        /// mapping does; only if neither exists does it delete and return the database result as
        /// text. Boxes are checked first, so a row with both returns "Box".
        /// </summary>
        public string DeleteCustom(int id)
        {
            RowMASDBMgr dbMgr;
            List<BoxMASDTO> boxList = null;
            List<ItemStoreMappingMAPDTO> ItemList = null;
            string Result = null;
            string ipAddress = null;
            try
            {
                using (AuditScope.Create("RowMAS: Delete", () => id, ipAddress))

                {
                    boxList = cache.GetData<List<BoxMASDTO>>("Box");
                    ItemList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    boxList = boxList == null ? AppCache.BoxList : boxList;
                    ItemList = ItemList == null ? AppCache.ItemStoreMappingList : ItemList;
                    // Dependents count only when IsActive and IsDeleted are both true; matching is
                    // on RowId equal to the given id.
                    var box = boxList.Where(rl => rl.RowId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).ToList().Count();
                    var item = ItemList.Where(rl => rl.RowId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).ToList().Count();
                    if (box > 0)
                    {
                        Result = "Box";
                    }
                    else if (item > 0)
                    {
                        Result = "Item";
                    }
                    else
                    {
                        dbMgr = new RowMASDBMgr();
                        Result = Convert.ToString(dbMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.RowList = null;
                        List<RowMASDTO> RowListinCache = AppCache.RowList;
                    }

                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result;
        }
        /// <summary>
        /// Applies the same box and item dependency checks as DeleteCustom, whatever Status is, so
        /// a row with active dependents returns "Box" or "Item" and its status is left unchanged.
        /// </summary>
        public string Active(int id, bool Status)
        {
            RowMASDBMgr dbMgr;
            List<BoxMASDTO> boxList = null;
            List<ItemStoreMappingMAPDTO> ItemList = null;
            string Result = null;
            string ipAddress = null;
            try
            {
                using (AuditScope.Create("RowMAS: Delete", () => id, ipAddress))

                {
                    boxList = cache.GetData<List<BoxMASDTO>>("Box");
                    ItemList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    boxList = boxList == null ? AppCache.BoxList : boxList;
                    ItemList = ItemList == null ? AppCache.ItemStoreMappingList : ItemList;
                    var box = boxList.Where(rl => rl.RowId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).ToList().Count();
                    var item = ItemList.Where(rl => rl.RowId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).ToList().Count();
                    if (box > 0)
                    {
                        Result = "Box";
                    }
                    else if (item > 0)
                    {
                        Result = "Item";
                    }
                    else
                    {
                        dbMgr = new RowMASDBMgr();
                        // On success, the database result of the status change is returned as
                        // text.
                        Result = Convert.ToString(dbMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.RowList = null;
                        List<RowMASDTO> RowListinCache = AppCache.RowList;
                    }

                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result;
        }
        #endregion Custom Methods
        /// <summary>
        /// Loads every row from the database, bypassing the cache, then filters in memory to the
        /// room's rows that have both IsActive and IsDeleted set to true.
        /// </summary>
        public List<RowMASDTO> RowMASListByRoomId(int RoomId)
        {
            List<RowMASDTO> RowList = null;
            RowMASDBMgr dbMgr;
            string ipAddress = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowList, ipAddress))
                {
                    Result = auditScope.EventType;
                    dbMgr = new RowMASDBMgr();
                    RowList = new List<RowMASDTO>();
                    RowList = dbMgr.List();
                    // The filter is applied by ToList on the next line, inside the try, so errors
                    // from it are wrapped.
                    var FinalRow = from s in RowList where (s.RoomId == RoomId && s.IsActive == true && s.IsDeleted == true) select s;
                    RowList = FinalRow.ToList();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return RowList;
        }
        /// <summary>
        /// Loads every row from the database and keeps those with the given RackId; unlike
        /// RowMASListByRoomId, it applies no IsActive or IsDeleted filter.
        /// </summary>
        public List<RowMASDTO> GetRowByRackId(int RackId)
        {
            List<RowMASDTO> RowMASList = null;
            RowMASDBMgr dbMgr;
            string ipAddress = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    Result = auditScope.EventType;
                    dbMgr = new RowMASDBMgr();
                    RowMASList = new List<RowMASDTO>();
                    RowMASList = dbMgr.List();
                    var FinalRow = from s in RowMASList where s.RackId == RackId select s;
                    RowMASList = FinalRow.ToList();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return RowMASList;
        }
        /// <summary>
        /// Returns the boxes belonging to one row as anonymous { Id, BoxName } objects, using
        /// cached box and row lists with AppCache as the fallback.
        /// </summary>
        public IEnumerable<Object> GetBoxByRowId(int RowId)
        {
            List<RowMASDTO> RowMASList = null;
            List<BoxMASDTO> BoxMASList = null;
            IEnumerable<Object> FinalRow = null;
            string ipAddress = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    BoxMASList = cache.GetData<List<BoxMASDTO>>("Box");
                     RowMASList = cache.GetData<List<RowMASDTO>>("Row");
                    obj = new AppCache(redisCacheURL);
                    BoxMASList = BoxMASList == null ? AppCache.BoxList : BoxMASList;
                    RowMASList = RowMASList == null ? AppCache.RowList : RowMASList;
                    // The inner join drops boxes whose RowId has no entry in the row list, so a
                    // box stays out of the result until its row appears there. The query is
                    // deferred, so it runs only when the caller enumerates it.
                    FinalRow = from bm1 in BoxMASList
                               join rm1 in RowMASList
                               on bm1.RowId equals rm1.Id
                               where (rm1.Id == RowId && bm1.IsActive == true && bm1.IsDeleted == true)
                               select new { bm1.Id, bm1.BoxName, };
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return FinalRow;
        }

        #region  CRUD Methods

        /// <summary>
        /// Validates and then inserts without the duplicate-name check that CreateCustom performs;
        /// the new id is written back into the caller's DTO as well as returned.
        /// </summary>
        public Int32 Create(RowMASDTO objRowMAS)
        {
            string ipAddress = null;
            RowMASDBMgr dbMgr;
            try
            {
                using (AuditScope.Create("RowMAS: Create", () => objRowMAS, ipAddress))
                {
                    string ErrorMsg = string.Empty;
                    if (RowMASRules.IsValid(objRowMAS, out ErrorMsg))
                    {
                        dbMgr = new RowMASDBMgr();
                        objRowMAS.Id = dbMgr.Create(objRowMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return objRowMAS.Id;
        }

        /// <summary>
        /// Validates and then updates without a duplicate-name check, returning the database
        /// manager's Boolean result; the AppCache row list is not cleared here.
        /// </summary>
        public Boolean Update(RowMASDTO objRowMAS)
        {
            string ipAddress = null;
            Boolean Result = false;
            RowMASDBMgr dbMgr;
            try
            {
                using (AuditScope.Create("RowMAS: Update", () => objRowMAS, ipAddress))

                {
                    string ErrorMsg = string.Empty;
                    if (RowMASRules.IsValid(objRowMAS, out ErrorMsg))
                    {
                        dbMgr = new RowMASDBMgr();
                        Result = dbMgr.Update(objRowMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result;
        }

        /// <summary>
        /// The RowMASDBMgr is constructed before the try, so an exception from its constructor
        /// reaches the caller without being wrapped.
        /// </summary>
        public RowMASDTO GetById(int id)
        {
            RowMASDTO dbDTO = null;
            var dbMgr = new RowMASDBMgr();
            try
            {
                using (AuditScope.Create("RowMAS: GetById", () => id, null))
                {
                    dbDTO = dbMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return dbDTO;
        }

        /// <summary>
        /// Returns the full row list straight from the database, without reading or updating either
        /// cache.
        /// </summary>
        public List<RowMASDTO> List()
        {
            List<RowMASDTO> RowMASList = null;
            RowMASDBMgr dbMgr;
            string ipAddress = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    Result = auditScope.EventType;
                    dbMgr = new RowMASDBMgr();
                    RowMASList = new List<RowMASDTO>();
                    RowMASList = dbMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return RowMASList;
        }
        /// <summary>
        /// Passes the id, date range and page number and size unchanged to the database manager,
        /// which does the filtering and paging.
        /// </summary>
        public List<RowMASDTO> ListRowMASByStoreMASId(int Id, DateTime startDate, DateTime endDate,int pageNum, int pageSize)
        {
            List<RowMASDTO> RowMASList = null;
            RowMASDBMgr dbMgr;
            string ipAddress = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    Result = auditScope.EventType;
                    dbMgr = new RowMASDBMgr();
                    RowMASList = new List<RowMASDTO>();
                    RowMASList = dbMgr.ListRowMASByStoreMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return RowMASList;
        }
        /// <summary>
        /// Same pass-through as the store variant, but filtered by room id through
        /// ListRowMASByRoomMASID.
        /// </summary>
        public List<RowMASDTO> ListRowMASByRoomMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<RowMASDTO> RowMASList = null;
            RowMASDBMgr dbMgr;
            string ipAddress = null;
            string Result = null;
            try
            {
                using (var auditScope = AuditScope.Create("RowMAS: List", () => RowMASList, ipAddress))
                {
                    Result = auditScope.EventType;
                    dbMgr = new RowMASDBMgr();
                    RowMASList = new List<RowMASDTO>();
                    RowMASList = dbMgr.ListRowMASByRoomMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return RowMASList;
        }

        public Boolean Delete(int id)
        {
            RowMASDBMgr dbMgr;
            Boolean Result = false;
            string ipAddress = null;
            try
            {
                using (AuditScope.Create("RowMAS: Delete", () => id, ipAddress))
                {
                    dbMgr = new RowMASDBMgr();
                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return Result;
        }

        #endregion  CRUD Methods
    }

}

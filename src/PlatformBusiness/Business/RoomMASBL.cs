/*
 * Manages room master records: the custom methods check a Redis-backed cache for duplicate names
 * or dependent racks, rows, boxes and item mappings before handing writes to RoomMASDBMgr, falling
 * back to AppCache's static lists when the cache is empty. The plain methods pass straight through
 * to that manager. Every custom write that reaches the database clears AppCache.RoomList
 * afterwards. Each public method runs inside an Audit.NET scope and rewraps any exception in a new
 * Exception with the same message and the original as inner. Outcomes such as "Already", "Rack" or
 * "Item" come back as strings rather than exceptions, so callers must check the returned text.
 */
using CoreDomain;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.Linq;
using System.Security.Cryptography;
using CoreRules;
using Audit.Core;
using GarvenorOnePlatform;
using static System.Collections.Specialized.BitVector32;
using System;

namespace PlatformBusiness.Business
{
    public class RoomMASBL : IRoomMASBL
    {
        /// <summary>
        /// Static, so it is shared by every instance and every thread; each constructor call
        /// overwrites it, and all instances then use the CacheService built last.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static AppCache instance that is reassigned before each fallback read; the methods read
        /// the static lists through the AppCache type, not through this field.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Instance field, initialised before the constructor body runs, so the constructor can
        /// pass it to the CacheService.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public RoomMASBL()
        {
            // Builds a new CacheService from the connection string on every construction and
            // replaces the shared static one.
            cache = new CacheService(redisCacheURL);
        }
        #region Added for CustomUpdate
        /// <summary>
        /// Returns "Already" when a matching room exists, otherwise the new row's id from
        /// RoomMASDBMgr.Create as text; invalid input throws with the rule errors as the message.
        /// </summary>
        public string CreateCustom(RoomMASDTO objRoomMAS)
        {
            List<RoomMASDTO> RoomList = null;
            string Result = null;
            string eventType = null;
            RoomMASDBMgr objRoomMASDBMgr = null;

            try
            {
                // The scope wraps both validation and the write, so a validation failure is thrown
                // while still inside it, before the outer catch rewraps it.
                using (var audit = AuditScope.Create("RoomMAS: Create", () => objRoomMAS))
                {
                    string errors = string.Empty;
                    if (RoomMASRules.IsValid(objRoomMAS, out errors))
                    {
                        // A cache miss returns null here, and the next lines switch to AppCache's
                        // static list; the AppCache instance is created before that static read.
                        RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                        obj = new AppCache(redisCacheURL);
                        RoomList = RoomList == null ? AppCache.RoomList : RoomList;
                        // A match needs the same name ignoring case, the same store, hospital and
                        // branch, and the IsDeleted flag set on the cached row. For example, an
                        // existing "Cold Room" in store 3 blocks a new "cold room" in store 3 but
                        // not one in store 4.
                        var ExistanceValue = RoomList.Where(rl => (rl.Name.ToLower() == objRoomMAS.Name.ToLower()) && rl.IsDeleted && rl.StoreId == objRoomMAS.StoreId && rl.HospitalId == objRoomMAS.HospitalId && rl.BranchId == objRoomMAS.BranchId).Select(rl => rl.Name).Count();
                        if (ExistanceValue > 0)
                        {
                            Result = "Already";
                        }
                        else
                        {
                            objRoomMASDBMgr = new RoomMASDBMgr();
                            // The manager's id is converted to a string, e.g. 42 becomes "42".
                            Result = Convert.ToString(objRoomMASDBMgr.Create(objRoomMAS));
                            obj = new AppCache(redisCacheURL);
                            // Clears the static room list and reads it back at once; the read
                            // stays after the clear so whatever the property getter does runs
                            // against the emptied value.
                            AppCache.RoomList = null;
                            var st = AppCache.RoomList;
                        }
                    }
                    else
                    {
                        // Thrown inside the try, so the catch below rewraps it; callers see the
                        // validation text as the message.
                        throw new Exception(errors);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }

        /// <summary>
        /// Follows the same flow as CreateCustom but returns the manager's bool as "True" or
        /// "False" text.
        /// </summary>
        public string UpdateCustom(RoomMASDTO objRoomMAS)
        {
            List<RoomMASDTO> RoomList = null;
            string Result = null;
            string eventType = null;
            bool IsUpdations = false;
            RoomMASDBMgr objRoomMASDBMgr = null;

            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Update", () => objRoomMAS))
                {
                    string errors = string.Empty;
                    if (RoomMASRules.IsValid(objRoomMAS, out errors))
                    {
                        RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                        obj = new AppCache(redisCacheURL);
                        RoomList = RoomList == null ? AppCache.RoomList : RoomList;
                        // Excludes the room being edited (rl.Id != objRoomMAS.Id), so saving a
                        // room under its own unchanged name does not report "Already".
                        var ExistanceValue = RoomList.Where(rl => (rl.Name.ToLower() == objRoomMAS.Name.ToLower()) && rl.StoreId == objRoomMAS.StoreId && rl.HospitalId == objRoomMAS.HospitalId && rl.BranchId == objRoomMAS.BranchId && rl.Id != objRoomMAS.Id && rl.IsDeleted).Select(rl => rl.Name).Count();
                        if (ExistanceValue > 0)
                        {
                            Result = "Already";
                        }
                        else
                        {
                            objRoomMASDBMgr = new RoomMASDBMgr();
                            Result = Convert.ToString(objRoomMASDBMgr.Update(objRoomMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.RoomList = null;
                            var st = AppCache.RoomList;
                        }

                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }

        /// <summary>
        /// Builds display rows for rooms, each with a running serial number and the store name
        /// resolved from the cached store list.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<RoomMASDTO> RoomMASList = null;
            RoomMASDBMgr RoomMASDBMgr;
            List<StoreMASDTO> StoreList = null;
            IEnumerable<object> Result = null;

            string eventType = null;
            try
            {
                using (var audit = AuditScope.Create("RoomMAS: List", () => RoomMASList))
                {
                    eventType = audit.EventType;
                    RoomMASList = cache.GetData<List<RoomMASDTO>>("Room");
                    StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                    obj = new AppCache(redisCacheURL);
                    RoomMASList = RoomMASList == null? AppCache.RoomList : RoomMASList;
                    StoreList = StoreList == null?  AppCache.StoreList: StoreList;
                    // The lambda captures this counter, and the Select is deferred. SNo values are
                    // therefore assigned only when the caller enumerates, after this method and
                    // its audit scope have ended. A second enumeration continues from where the
                    // first stopped; for example, three rooms give 1 to 3, then 4 to 6.
                    int count = 1;
                    // StoreName joins every cached store whose Id equals the room's StoreId,
                    // giving "" when none matches and "A,B" when two stores share the id.
                    Result = RoomMASList.Select(rl => new
                    {
                        SNo = count++,
                        Id = rl.Id,
                        Name = rl.Name,
                        BranchId = rl.BranchId,
                        HospitalId = rl.HospitalId,
                        StoreName = string.Join(",", StoreList.Where(sl => sl.Id == rl.StoreId).Select(sl => sl.Name)),
                        IsActive = rl.IsActive
                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }

        /// <summary>
        /// Refuses deletion while any rack, row, box or item mapping for the room is flagged both
        /// active and IsDeleted, and returns the first blocking type found. Otherwise it returns
        /// the manager's Delete result as text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            RoomMASDBMgr objRoomMASDBMgr = null;
            bool IsActive = false;
            List<BoxMASDTO> BoxList = null;
            List<RackMASDTO> RackList = null;
            List<RowMASDTO> RowList = null;
            List<ItemStoreMappingMAPDTO> ItemList = null;
            string Result = null;
            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Delete", () => id))
                {
                    // Each of the four dependent lists is read from Redis first and falls back on
                    // its own to the matching AppCache static list when missing.
                    RackList = cache.GetData<List<RackMASDTO>>("Rack");
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    ItemList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    RowList = RowList == null ? AppCache.RowList : RowList;
                    RackList = RackList == null ? AppCache.RackList : RackList;
                    BoxList = BoxList == null ? AppCache.BoxList : BoxList;
                    ItemList = ItemList == null ? AppCache.ItemStoreMappingList : ItemList;

                    // The checks run in a fixed order (Rack, Row, Box, Item), so only the first
                    // blocking type is reported; a room with both a rack and a box yields "Rack".
                    if (RackList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Rack";
                    }
                    else if (RowList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Row";
                    }
                    else if (BoxList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Box";
                    }
                    else if (ItemList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Item";
                    }
                    else {
                        // Reached only when none of the four lists has a blocking entry; the room
                        // cache is cleared afterwards, as in the other custom writes.
                        objRoomMASDBMgr = new RoomMASDBMgr();
                        Result = Convert.ToString(objRoomMASDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.RoomList = null;
                        var st = AppCache.RoomList;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }

        /// <summary>
        /// Uses the same dependency guard as DeleteCustom, then passes Status to
        /// RoomMASDBMgr.Active. Its audit scope is labelled "RoomMAS: Delete", so entries from both
        /// methods share that name.
        /// </summary>
        public string Active(int id,bool Status)
        {
            RoomMASDBMgr objRoomMASDBMgr = null;
            bool IsActive = false;
            List<BoxMASDTO> BoxList = null;
            List<RackMASDTO> RackList = null;
            List<RowMASDTO> RowList = null;
            List<ItemStoreMappingMAPDTO> ItemList = null;
            string Result = null;
            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Delete", () => id))
                {
                    RackList = cache.GetData<List<RackMASDTO>>("Rack");
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    ItemList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    RowList = RowList == null ? AppCache.RowList : RowList;
                    RackList = RackList == null ? AppCache.RackList : RackList;
                    BoxList = BoxList == null ? AppCache.BoxList : BoxList;
                    ItemList = ItemList == null ? AppCache.ItemStoreMappingList : ItemList;

                    // The guard applies whatever Status holds, so a room with dependents is
                    // blocked both when activating and when deactivating.
                    if (RackList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Rack";
                    }
                    else if (RowList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Row";
                    }
                    else if (BoxList.Where(rl => rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Box";
                    }
                    else if (ItemList.Where(rl=>rl.RoomId == id && rl.IsActive && rl.IsDeleted).Select(rl => rl.Id).Count() > 0)
                    {
                        Result = "Item";
                    }
                    else
                    {
                        objRoomMASDBMgr = new RoomMASDBMgr();
                        // The manager's result becomes text, e.g. true becomes "True".
                        Result = Convert.ToString(objRoomMASDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.RoomList = null;
                        var st = AppCache.RoomList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }

        /// <summary>
        /// Reads the full room list from the database, not the cache, then filters it in memory to
        /// the given store with IsActive and IsDeleted both set; an unknown store id gives an empty
        /// list.
        /// </summary>
        public List<RoomMASDTO> RoomMASListByStoreId(int StoreId)
        {
            List<RoomMASDTO> RoomList = null;
            RoomMASDBMgr objRoomMASDBMgr = null;

            string eventType = null;
            try
            {
                using (var audit = AuditScope.Create("RoomMAS: List", () => RoomList))
                {
                    eventType = audit.EventType;
                    objRoomMASDBMgr = new RoomMASDBMgr();
                    RoomList = new List<RoomMASDTO>();
                    RoomList = objRoomMASDBMgr.List();
                    var store = RoomList.Where(s => s.StoreId == StoreId && s.IsActive && s.IsDeleted); ;
                    RoomList = store.ToList<RoomMASDTO>();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RoomList;
        }
        #endregion

        /// <summary>
        /// Writes the generated id back into the passed DTO as well as returning it, so the
        /// caller's object changes. This method does no duplicate-name check and does not clear the
        /// room cache.
        /// </summary>
        public int Create(RoomMASDTO objRoomMAS)
        {
            string result = null;
            RoomMASDBMgr objRoomMASDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Create", () => objRoomMAS))
                {
                    string errors = string.Empty;
                    if (RoomMASRules.IsValid(objRoomMAS, out errors))
                    {
                        objRoomMASDBMgr = new RoomMASDBMgr();
                        objRoomMAS.Id = objRoomMASDBMgr.Create(objRoomMAS);
                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objRoomMAS.Id;
        }

        /// <summary>
        /// Validates, then returns the manager's update flag; unlike UpdateCustom, it does no
        /// duplicate-name check and does not clear the room cache.
        /// </summary>
        public bool Update(RoomMASDTO objRoomMAS)
        {
            string result = null;
            bool IsUpdations = false;
            RoomMASDBMgr objRoomMASDBMgr = null;

            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Update", () => objRoomMAS))
                {
                    string errors = string.Empty;
                    if (RoomMASRules.IsValid(objRoomMAS, out errors))
                    {
                        objRoomMASDBMgr = new RoomMASDBMgr();
                        IsUpdations = objRoomMASDBMgr.Update(objRoomMAS);
                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return IsUpdations;
        }

        /// <summary>
        /// Passes straight through to RoomMASDBMgr.GetByID; whatever that returns for an unknown id
        /// reaches the caller unchanged.
        /// </summary>
        public RoomMASDTO GetById(int id)
        {
            RoomMASDTO objRoomMASDTO = null;
            RoomMASDBMgr objRoomMASDBMgr = new RoomMASDBMgr();

            try
            {
                using (var audit = AuditScope.Create("RoomMAS: GetById", () => id))
                {
                    objRoomMASDTO = objRoomMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objRoomMASDTO;
        }

        /// <summary>
        /// Always reads from the database; the cached "Room" list is not consulted.
        /// </summary>
        public List<RoomMASDTO> List()
        {
            List<RoomMASDTO> RoomMASList = null;
            RoomMASDBMgr RoomMASDBMgr = null;
            string eventType = null;

            try
            {
                // The audit lambda captures the variable rather than its current null value, so
                // any later evaluation sees the list loaded inside the block.
                using (var audit = AuditScope.Create("RoomMAS: List", () => RoomMASList))
                {
                    eventType = audit.EventType;
                    RoomMASDBMgr = new RoomMASDBMgr();
                    RoomMASList = new List<RoomMASDTO>();
                    RoomMASList = RoomMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RoomMASList;
        }

        /// <summary>
        /// The id, date range and paging arguments go to the manager unchanged; nothing here checks
        /// pageNum, pageSize or the order of the dates.
        /// </summary>
        public List<RoomMASDTO> ListRoomMASByStoreMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<RoomMASDTO> RoomMASList = null;
            RoomMASDBMgr RoomMASDBMgr = null;
            string eventType = null;

            try
            {
                using (var audit = AuditScope.Create("RoomMAS: List", () => RoomMASList))
                {
                    eventType = audit.EventType;
                    RoomMASDBMgr = new RoomMASDBMgr();
                    RoomMASList = new List<RoomMASDTO>();
                    RoomMASList = RoomMASDBMgr.ListRoomMASByStoreMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RoomMASList;
        }

        public bool Delete(int id)
        {
            RoomMASDBMgr objRoomMASDBMgr = null;
            bool IsActive = false;

            try
            {
                using (var audit = AuditScope.Create("RoomMAS: Delete", () => id))
                {
                    objRoomMASDBMgr = new RoomMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return IsActive;
        }
    }
}

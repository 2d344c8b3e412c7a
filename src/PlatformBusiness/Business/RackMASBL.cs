/*
 * Business layer for rack records: it checks and saves racks through RackMASDBMgr, and builds rack
 * lists for screens from cached data. Each public method runs inside an Audit.NET scope and
 * rethrows any failure as a new Exception with the same message, keeping the original as the inner
 * exception. The custom methods read lists from the Redis-backed CacheService first and fall back
 * to AppCache's static lists when the cache returns null. After a successful database write, they
 * set AppCache.RackList to null. Every instance shares the static cache and obj fields, and each
 * constructor call replaces them.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;
using PlatformDataAccess.DataAccessMgr;
using GarvenorOnePlatform;
using Newtonsoft.Json;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    public class RackMASBL : IRackMASBL
    {


        /// <summary>
        /// Loads every rack from the database and filters in memory on StoreId. If no rack matches,
        /// the result is an empty list.
        /// </summary>
        public List<RackMASDTO> GetRackByStoreId(int StoreId)
        {
            List<RackMASDTO> RackMASList = null;
            RackMASDBMgr objRackMASDBMgr = null;
            string eventType = null;
            try
            {
                // The target lambda captures the local variable rather than its current value, so
                // a later read by the audit scope sees the filtered list assigned inside the
                // block.
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: List", () => RackMASList))
                {
                    eventType = scope.EventType;
                    objRackMASDBMgr = new RackMASDBMgr();
                    RackMASList = new List<RackMASDTO>();
                    RackMASList = objRackMASDBMgr.List();
                    var a = RackMASList.Where(s => s.StoreId == StoreId);
                    RackMASList = a.ToList();
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return RackMASList;
        }


        /// <summary>
        /// Works like GetRackByStoreId but filters on RoomId. For example, racks in rooms 3, 5 and
        /// 3 with RoomId 3 give the first and third racks.
        /// </summary>
        public List<RackMASDTO> GetRackByRoomId(int RoomId)
        {
            List<RackMASDTO> RackMASList = null;
            RackMASDBMgr objRackMASDBMgr = null;
            string eventType = null;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: List", () => RackMASList))
                {
                    eventType = scope.EventType;
                    objRackMASDBMgr = new RackMASDBMgr();
                    RackMASList = new List<RackMASDTO>();

                    RackMASList = objRackMASDBMgr.List();


                    var RMas = RackMASList.Where(s => s.RoomId == RoomId);

                    RackMASList = RMas.ToList();




                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return RackMASList;
        }



        #region Custom

        #region Create
        /// <summary>
        /// Static, so all RackMASBL instances share one CacheService, and each new instance
        /// replaces it with a fresh one.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Field initializers run before the constructor body, so this connection string is already
        /// set when the constructor builds the CacheService.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public static AppCache obj;
        #endregion
        /// <summary>
        /// Creates a new CacheService on every construction and assigns it to the shared static
        /// field.
        /// </summary>
        public RackMASBL()
        {
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
        /// <summary>
        /// Creates a rack only if no cached rack with the same case-insensitive name, store,
        /// hospital and branch has IsDeleted set to true. It returns "Already" when such a rack
        /// exists, and otherwise the new id as text. Validation failures throw, and the thrown
        /// exception is rewrapped by the catch below with its message kept.
        /// </summary>
        public string CreateCustom(RackMASDTO objRackMAS)
        {


            List<RackMASDTO> RackList = null;

            string returnValue = null;
            string eventType = null;
            RackMASDBMgr objRackMASMgr = null;


            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Create", () => objRackMAS))
                {

                    string message = string.Empty;
                    if (CoreRules.RackMASRules.IsValid(objRackMAS, out message))
                    {

                        // The Redis copy is preferred; AppCache.RackList is used only when the
                        // "Rack" key yields null.
                        RackList = cache.GetData<List<RackMASDTO>>("Rack");
                        // The AppCache instance is built before its static RackList is read as the
                        // fallback.
                        obj = new AppCache(redisCacheURL);
                        RackList = RackList == null ? AppCache.RackList : RackList;


                        // Both names are lowered before comparing, so "Rack A" and "rack a" count
                        // as a match. A rack or input with a null Name throws here.
                        var count = RackList.Where(rl => rl.Name.ToLower() == objRackMAS.Name.ToLower() && rl.IsDeleted == true && rl.StoreId == objRackMAS.StoreId && rl.HospitalId == objRackMAS.HospitalId && rl.BranchId == objRackMAS.BranchId).Select(rl => rl.Name).Count();
                        if (count > 0)
                        {
                            returnValue = "Already";
                        }
                        else
                        {
                            objRackMASMgr = new RackMASDBMgr();
                            // The manager's integer result becomes a string, for example 42
                            // becomes "42".
                            returnValue = Convert.ToString(objRackMASMgr.Create(objRackMAS));


                            obj = new AppCache(redisCacheURL);

                            // Runs only after the database create returns, so AppCache.RackList is
                            // set to null and then read again after the new row exists.
                            AppCache.RackList = null;
                            List<RackMASDTO> List = AppCache.RackList;
                        }




                    }
                    else

                        throw new System.Exception(message);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }

        #region Update
        /// <summary>
        /// Same checks as CreateCustom, except the rack's own Id is excluded from the duplicate
        /// test so saving unchanged data does not report "Already". On success, the manager's
        /// boolean result is returned as "True" or "False".
        /// </summary>
        public string UpdateCustom(RackMASDTO objRackMAS)
        {

            string returnValue = null;
            Boolean blnRet = false;
            RackMASDBMgr objRackMASDBMgr = null;




            List<RackMASDTO> RackList = null;




            string eventType = null;


            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Update", () => objRackMAS))
                {

                    string message = string.Empty;
                    if (CoreRules.RackMASRules.IsValid(objRackMAS, out message))
                    {

                        RackList = cache.GetData<List<RackMASDTO>>("Rack");
                        obj = new AppCache(redisCacheURL);
                        RackList = RackList == null ? AppCache.RackList : RackList;

                        // The rl.Id != objRackMAS.Id term stops the rack being edited from
                        // matching itself. For example, renaming rack 7 to its current name counts
                        // only other racks.
                        var count = RackList.Where(rl => rl.Name.ToLower() == objRackMAS.Name.ToLower() && rl.StoreId == objRackMAS.StoreId && rl.Id != objRackMAS.Id && rl.IsDeleted == true && rl.HospitalId == objRackMAS.HospitalId && rl.BranchId == objRackMAS.BranchId).Select(rl => rl.Name).Count();
                        if (count > 0)
                        {
                            returnValue = "Already";
                        }
                        else
                        {
                            objRackMASDBMgr = new RackMASDBMgr();
                            returnValue = Convert.ToString(objRackMASDBMgr.Update(objRackMAS));

                            obj = new AppCache(redisCacheURL);

                            // Reached only after the update is stored, matching the ordering used
                            // in CreateCustom.
                            AppCache.RackList = null;
                            List<RackMASDTO> List = AppCache.RackList;
                        }



                    }
                    else
                        throw new System.Exception(message);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }
        #endregion Update


        #region List
        /// <summary>
        /// Builds rows for display by joining each rack to its store, room and row names from the
        /// same cache-then-AppCache lookup. Nothing is queried from the database here.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<RackMASDTO> RackMASList = null;
            RackMASDBMgr objRackMASDBMgr = null;


            List<RoomMASDTO> RoomMASList = null;
            List<StoreMASDTO> StoreList = null;
            List<RowMASDTO> RowMASList = null;

            IEnumerable<object> RackMASListView = null;


            string eventType = null;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: List", () => RackMASList))
                {
                    eventType = scope.EventType;

                    // Each of the four keys is read separately, and each one falls back on its own
                    // below, so cached and AppCache lists may be mixed in one result.
                    RoomMASList = cache.GetData<List<RoomMASDTO>>("Room");
                    StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                    RowMASList = cache.GetData<List<RowMASDTO>>("Row");
                    RackMASList = cache.GetData<List<RackMASDTO>>("Rack");





                    obj = new AppCache(redisCacheURL);

                    RoomMASList = RoomMASList == null ? AppCache.RoomList : RoomMASList;
                    StoreList = StoreList == null ? AppCache.StoreList : StoreList;
                    RowMASList = RowMASList == null ? AppCache.RowList : RowMASList;
                    RackMASList = RackMASList == null ? AppCache.RackList : RackMASList;



                    // The Select lambda captures this counter, and the projection is lazy, so
                    // numbering happens when the caller enumerates the result. Three racks give
                    // SNo 1, 2 and 3 on the first pass, and a second enumeration continues with 4,
                    // 5 and 6.
                    int count = 1;


                    // Each name field joins every matching name with commas. It is "" when no
                    // store, room or row has that Id, and "A,B" if two entries share the Id. The
                    // anonymous objects are returned as object, so callers see them only through
                    // reflection or serialization.
                    RackMASListView = RackMASList.Select(ra => new { SNo = count++, ra.Id, ra.Name, StorName = String.Join(",", StoreList.Where(sl => sl.Id == ra.StoreId).Select(sl => sl.Name)), RoomName = String.Join(",", RoomMASList.Where(rl => rl.Id == ra.RoomId).Select(rl => rl.Name)), RowName = String.Join(",", RowMASList.Where(rl => rl.Id == ra.RowId).Select(rl => rl.Name)), ra.BranchId, ra.HospitalId, ra.IsActive });


                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return RackMASListView;

        }
        #endregion List

        #region Delete
        /// <summary>
        /// Refuses to delete a rack while a linked record matches. Rows are checked first, then
        /// boxes, then item-store mappings, and the first match decides the return value: "Row",
        /// "Box" or "Item". Only when none match is the rack deleted in the database and
        /// AppCache.RackList set to null. The manager's result is then returned as text.
        /// </summary>
        public string DeleteCustom(int id)
        {

            RackMASDBMgr objRackMASDBMgr = null;

            List<RowMASDTO> RowMASList = null;

            List<BoxMASDTO> BoxList = null;

            List<ItemStoreMappingMAPDTO> StoreMappingList = null;


            string returnValue = null;

            Boolean blnRet = false;


            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Delete", () => id))
                {



                    // Lists are fetched before the fallback so that only keys missing from Redis
                    // use AppCache's static lists.
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");

                    RowMASList = cache.GetData<List<RowMASDTO>>("Row");

                    StoreMappingList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");

                    obj = new AppCache(redisCacheURL);


                    RowMASList = RowMASList == null ? AppCache.RowList : RowMASList;

                    BoxList = BoxList == null ? AppCache.BoxList : BoxList;

                    StoreMappingList = StoreMappingList == null ? AppCache.ItemStoreMappingList : StoreMappingList;




                    // A linked record blocks the delete only when it has this RackId and both
                    // IsActive and IsDeleted are true. Records with other flag combinations are
                    // ignored.
                    if (RowMASList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Row";
                    }

                    else if (BoxList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Box";
                    }

                    else if (StoreMappingList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Item";
                    }
                    else
                    {
                        objRackMASDBMgr = new RackMASDBMgr();
                        returnValue = Convert.ToString(objRackMASDBMgr.Delete(id));

                        obj = new AppCache(redisCacheURL);

                        AppCache.RackList = null;
                        List<RackMASDTO> List = AppCache.RackList;

                    }



                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }

            return returnValue;
        }
        #endregion



        #region Active
        /// <summary>
        /// Changes a rack's active status with the same guard as DeleteCustom. It uses the same
        /// Row, Box and Item checks in the same order, and calls the manager's Active with the
        /// requested Status only when no linked record matches. The audit event name is "RackMAS:
        /// Delete", the same as DeleteCustom.
        /// </summary>
        public string Active(int id, bool Status)
        {

            RackMASDBMgr objRackMASDBMgr = null;

            List<RowMASDTO> RowMASList = null;

            List<BoxMASDTO> BoxList = null;

            List<ItemStoreMappingMAPDTO> StoreMappingList = null;


            string returnValue = null;

            Boolean blnRet = false;


            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Delete", () => id))
                {



                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");

                    RowMASList = cache.GetData<List<RowMASDTO>>("Row");

                    StoreMappingList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");

                    obj = new AppCache(redisCacheURL);


                    RowMASList = RowMASList == null ? AppCache.RowList : RowMASList;

                    BoxList = BoxList == null ? AppCache.BoxList : BoxList;

                    StoreMappingList = StoreMappingList == null ? AppCache.ItemStoreMappingList : StoreMappingList;




                    if (RowMASList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Row";
                    }

                    else if (BoxList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Box";
                    }

                    else if (StoreMappingList.Where(rl => rl.RackId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count() > 0)
                    {
                        returnValue = "Item";
                    }
                    else
                    {
                        objRackMASDBMgr = new RackMASDBMgr();
                        // The manager's Active result is converted to text. This path is reached
                        // only when none of the three checks returned a label.
                        returnValue = Convert.ToString(objRackMASDBMgr.Active(id,Status));

                        obj = new AppCache(redisCacheURL);

                        AppCache.RackList = null;
                        List<RackMASDTO> List = AppCache.RackList;

                    }



                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }

            return returnValue;
        }
        #endregion


        #endregion Custom


        #region DefaultMethodInterface

        /// <summary>
        /// Validates, then stores the rack and writes the new key back into the passed object's Id.
        /// The caller's DTO therefore changes, and the same Id is returned. Unlike CreateCustom, it
        /// does no duplicate-name check and no cache reset.
        /// </summary>
        public int Create(RackMASDTO objRackMAS)
        {

            string returnValue = null;

            RackMASDBMgr objRackMASMgr = null;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Create", () => objRackMAS))
                {

                    string message = string.Empty;
                    // An invalid rack throws with the rule's message, and the catch below rewraps
                    // it with the message kept.
                    if (CoreRules.RackMASRules.IsValid(objRackMAS, out message))
                    {
                        objRackMASMgr = new RackMASDBMgr();
                        objRackMAS.Id = objRackMASMgr.Create(objRackMAS);




                    }
                    else

                        throw new System.Exception(message);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return objRackMAS.Id;
        }

        /// <summary>
        /// Validates and updates without a duplicate check or cache reset, and returns the
        /// manager's boolean result. It returns false only if the manager itself returns false.
        /// </summary>
        public bool Update(RackMASDTO objRackMAS)
        {

            string returnValue = null;
            Boolean blnRet = false;
            RackMASDBMgr objRackMASDBMgr = null;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Update", () => objRackMAS))
                {

                    string message = string.Empty;
                    if (CoreRules.RackMASRules.IsValid(objRackMAS, out message))
                    {
                        objRackMASDBMgr = new RackMASDBMgr();
                        blnRet = objRackMASDBMgr.Update(objRackMAS);
                    }
                    else
                        throw new System.Exception(message);
                }

            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return blnRet;
        }
        /// <summary>
        /// Reads one rack straight from the database by id. The manager is created outside the try,
        /// so a failure in its constructor is not rewrapped.
        /// </summary>
        public RackMASDTO GetById(int id)
        {
            RackMASDTO objRackMASDTO = null;
            RackMASDBMgr objRackMASDBMgr = new RackMASDBMgr();
            try
            {

                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: GetById", () => id))
                {
                    objRackMASDTO = objRackMASDBMgr.GetByID(id);


                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return objRackMASDTO;
        }

        /// <summary>
        /// Returns the full, unfiltered rack list from the database, without using the Redis cache
        /// or AppCache.
        /// </summary>
        public List<RackMASDTO> List()
        {
            List<RackMASDTO> RackMASList = null;
            RackMASDBMgr objRackMASDBMgr = null;
            string eventType = null;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: List", () => RackMASList))
                {
                    eventType = scope.EventType;
                    objRackMASDBMgr = new RackMASDBMgr();
                    RackMASList = new List<RackMASDTO>();
                    RackMASList = objRackMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return RackMASList;
        }

        public bool Delete(int id)
        {
            RackMASDBMgr objRackMASMgr = null;
            bool blnRetValue = false;
            try
            {
                using (Audit.Core.AuditScope scope = AuditScope.Create("RackMAS: Delete", () => id))
                {
                    objRackMASMgr = new RackMASDBMgr();
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }

            return blnRetValue;
        }

        #endregion
    }
}

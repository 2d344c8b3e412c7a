/*
 * Runs the business operations for box master records: it validates a box, writes it through
 * BoxMASDBMgr, and returns the result while recording each operation in an Audit.NET scope. Most
 * methods catch any exception and rethrow a new Exception that keeps the same message and holds
 * the original as the inner exception. The custom create, update, delete and status methods read
 * shared lists from the Redis CacheService. If the cache returns null they fall back to the static
 * AppCache lists. Those methods reply with a marker string such as "Already" or "Item" instead of
 * writing when a rule blocks the change. After each write they clear AppCache.BoxList.
 */
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Linq;
using static CoreDomain.BoxMASDTO;
using static PlatformBaseLibrary.DataFactory;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Business layer for box records behind IBoxMASBL; every method opens its own BoxMASDBMgr and
    /// keeps no per-call state in fields.
    /// </summary>
    public class BoxMASBL : IBoxMASBL
    {
        /// <summary>
        /// Static, so one CacheService is shared by all instances; each constructor call replaces
        /// it, and the custom methods that read it need at least one instance to have been built
        /// first.
        /// </summary>
        public static CacheService? cache;
        /// <summary>
        /// Static AppCache handle that the custom methods reassign before they touch any static
        /// AppCache list.
        /// </summary>
        public static AppCache? obj;

        #region Method
        /// <summary>
        /// This method used for Box Master Create BL 21-09-2022
        /// </summary>
        /// <param name="objBoxMAS"></param>
        /// <returns></returns>
        public int Create(BoxMASDTO objBoxMAS)
        {
            int returnType = 0;
            BoxMASDBMgr? dbMgr = null;
            try
            {
                // Audit.NET scope labelled with the operation; the lambda hands the DTO to the
                // audit event as its target, and disposing the scope ends the event.
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Create", () => objBoxMAS))
                {
                    string ErrorGroupList = string.Empty;

                    // IsValid fills ErrorGroupList with the rule messages; on failure that text
                    // becomes the exception message, and the outer catch wraps it again with the
                    // same message.
                    if (BoxMASRules.IsValid(objBoxMAS, out ErrorGroupList))
                    {
                        dbMgr = new BoxMASDBMgr();
                        // The id returned by the data layer is stored on the DTO, so the caller's
                        // object carries the new key and the method returns it.
                        objBoxMAS.Id = dbMgr.Create(objBoxMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorGroupList);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message the caller sees unchanged, so a validation failure
                // still surfaces with the rule text as its message.
                throw new Exception(ex.Message, ex);
            }
            return objBoxMAS.Id;

        }
        /// <summary>
        /// This method used for  BoxMASDTO Update BL 21-09-2022
        /// </summary>
        /// <param name="objBoxMAS"></param>
        /// <returns></returns>
        public bool Update(BoxMASDTO objBoxMAS)
        {

            bool returnType = false;
            BoxMASDBMgr? dbMgr = null;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Update", () => objBoxMAS))
                {
                    string ErrorGroupList = string.Empty;

                    // The same rule set as Create is applied; an invalid DTO never reaches the
                    // database.
                    if (BoxMASRules.IsValid(objBoxMAS, out ErrorGroupList))
                    {
                        dbMgr = new BoxMASDBMgr();
                        // Passes on the data layer's boolean result unchanged.
                        returnType = dbMgr.Update(objBoxMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorGroupList);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnType;
        }
        /// <summary>
        /// This method used for BoxMASDTO GetBy Id BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BoxMASDTO GetById(int id)
        {
            BoxMASDTO BoxMASDTO = null;
            BoxMASDBMgr dbMgr = new BoxMASDBMgr();
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: GetById", () => id))
                {
                    // Whatever GetByID returns, including null when nothing matches, is returned
                    // as is.
                    BoxMASDTO = dbMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASDTO;
        }
        /// <summary>
        /// This method used for BoxMASDTO GetAll BL 21-09-2022
        /// </summary>
        /// <returns></returns>
        public List<BoxMASDTO> List()
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr? dbMgr = null;
            string eventType = null!;
            try
            {
                // The lambda captures the local BoxMASList, so the audit target is read from the
                // variable as it stands when the scope evaluates it: null at the start, the loaded
                // list once it is filled.
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {
                    eventType = audit.EventType;
                    dbMgr = new BoxMASDBMgr();
                    BoxMASList = new List<BoxMASDTO>();
                    // Replaces the empty list made just above with the data layer's list.
                    BoxMASList = dbMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASList;
        }

        #endregion
        #region Additional BL

        /// <summary>
        /// Field initializers run before the constructor body, so the connection string is ready
        /// when the constructor builds the cache client.
        /// </summary>
        private string redisCacheURL = GetCacheConnectionstring();

        public BoxMASBL()
        {
            // Builds the shared static cache client from the connection string.
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// This method used for BoxMASDTO List by Store BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<BoxMASDTO> ListBoxMASByStoreMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr? dbMgr = null;
            string eventType = null!;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {
                    eventType = audit.EventType;
                    dbMgr = new BoxMASDBMgr();
                    BoxMASList = new List<BoxMASDTO>();
                    // The store id, date range and paging values go to the data layer unchanged,
                    // so this layer applies no range or page checks of its own.
                    BoxMASList = dbMgr.ListBoxMASByStoreMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASList;
        }
        /// <summary>
        /// This method used for BoxMASDTO List by Rack BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<BoxMASDTO> ListBoxMASByRackMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr? dbMgr = null;
            string eventType = null!;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {
                    eventType = audit.EventType;
                    dbMgr = new BoxMASDBMgr();
                    BoxMASList = new List<BoxMASDTO>();
                    // Same pattern as the store listing, filtered by rack id.
                    BoxMASList = dbMgr.ListBoxMASByRackMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASList;
        }
        /// <summary>
        /// This method used for BoxMASDTO List by Room BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<BoxMASDTO> ListBoxMASByRoomMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr? dbMgr = null;
            string eventType = null!;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {
                    eventType = audit.EventType;
                    dbMgr = new BoxMASDBMgr();
                    BoxMASList = new List<BoxMASDTO>();
                    // Same pattern, filtered by room id.
                    BoxMASList = dbMgr.ListBoxMASByRoomMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASList;
        }
        /// <summary>
        /// This method used for BoxMASDTO List by Row BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<BoxMASDTO> ListBoxMASByRowMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr? dbMgr = null;
            string eventType = null!;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {
                    eventType = audit.EventType;
                    dbMgr = new BoxMASDBMgr();
                    BoxMASList = new List<BoxMASDTO>();
                    // Same pattern, filtered by row id.
                    BoxMASList = dbMgr.ListBoxMASByRowMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return BoxMASList;
        }
        /// <summary>
        /// This method used for BoxMASDTO Delete BL 21-09-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            BoxMASDBMgr? dbMgr = null;
            bool returnType = false;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Delete", () => id))
                {
                    dbMgr = new BoxMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnType;
        }


        /// <summary>
        /// This method used for Add New BL 28-12-2022
        /// </summary>
        /// <param name="objBoxMAS"></param>
        /// <returns></returns>
        public string CreateCustom(BoxMASDTO objBoxMAS)
        {
            string returnType = null;
            List<BoxMASDTO> BoxMASList = null;
            string IsAlreadyExisit = null;
            BoxMASDBMgr? dbMgr = null;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Create", () => objBoxMAS))
                {
                    string ErrorGroupList = string.Empty;

                    // Validation runs before the duplicate check, so an invalid DTO throws even if
                    // its name would also clash.
                    if (BoxMASRules.IsValid(objBoxMAS, out ErrorGroupList))
                    {
                        // Reads the "Box" list from Redis first; a null result means the key was
                        // absent or empty.
                        BoxMASList = cache.GetData<List<BoxMASDTO>>("Box");
                        obj = new AppCache(redisCacheURL);
                        // Falls back to the static AppCache list when Redis returned nothing.
                        BoxMASList = (BoxMASList == null) ? AppCache.BoxList : BoxMASList;
                        // A clash needs the same name, compared case-insensitively through
                        // ToLower, plus the same store, hospital and branch, and IsDeleted set on
                        // the cached row. For example, a cached "Box-A" clashes with a new "box-a"
                        // in the same store, hospital and branch. A null BoxName on either side
                        // throws here.
                        int Duplicate = ((from bl in BoxMASList
                                          where bl.BoxName.ToLower() == objBoxMAS.BoxName.ToLower()
                                      && bl.StoreId == objBoxMAS.StoreId && bl.HospitalId == objBoxMAS.HospitalId
                                      && bl.BranchId == objBoxMAS.BranchId && bl.IsDeleted
                                          select bl.BoxName).Distinct()).Count();
                        // Any match returns "Already" and skips the insert.
                        if (Duplicate > 0)
                        {
                            IsAlreadyExisit = "Already";
                        }
                        else
                        {
                            dbMgr = new BoxMASDBMgr();
                            // On insert the reply is the new id as text, so 42 becomes "42";
                            // callers tell this apart from "Already".
                            IsAlreadyExisit = Convert.ToString(dbMgr.Create(objBoxMAS));

                            #region cache
                            obj = new AppCache(redisCacheURL);
                            // Sets the static box list to null after the write, then reads the
                            // property once more.
                            AppCache.BoxList = null;
                            var boxMASList = AppCache.BoxList;
                            #endregion
                        }
                    }
                    else
                    {
                        throw new Exception(ErrorGroupList);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsAlreadyExisit;
        }
        /// <summary>
        /// This method used for BoxMASDTO Update BL 28-12-2022
        /// </summary>
        /// <param name="objBoxMAS"></param>
        /// <returns></returns>
        public string UpdateCustom(BoxMASDTO objBoxMAS)
        {

            string returnType = null;
            bool rType = false;
            List<BoxMASDTO> BoxMASList = null;
            string IsAlreadyExisit = null;
            BoxMASDBMgr? dbMgr = null;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Update", () => objBoxMAS))
                {
                    string ErrorGroupList = string.Empty;

                    if (BoxMASRules.IsValid(objBoxMAS, out ErrorGroupList))
                    {
                        // Same cache-then-AppCache lookup as CreateCustom.
                        BoxMASList = cache.GetData<List<BoxMASDTO>>("Box");
                        obj = new AppCache(redisCacheURL);
                        BoxMASList = (BoxMASList == null) ? AppCache.BoxList : BoxMASList;
                        // Same clash rule as CreateCustom, but the record being edited is left out
                        // by its Id, so keeping its own name is not a clash.
                        int Duplicate = ((from bl in BoxMASList
                                          where bl.BoxName.ToLower() == objBoxMAS.BoxName.ToLower()
                                      && bl.StoreId == objBoxMAS.StoreId && bl.Id != objBoxMAS.Id && bl.IsDeleted
                                      && bl.HospitalId == objBoxMAS.HospitalId
                                      && bl.BranchId == objBoxMAS.BranchId
                                          select bl.BoxName).Distinct()).Count();
                        if (Duplicate > 0)
                        {
                            IsAlreadyExisit = "Already";
                        }
                        else
                        {
                            dbMgr = new BoxMASDBMgr();
                            // The reply is the data layer's boolean as text, "True" or "False",
                            // unless the clash check returned "Already" first.
                            IsAlreadyExisit = Convert.ToString(dbMgr.Update(objBoxMAS));
                            #region cache
                            obj = new AppCache(redisCacheURL);
                            // Clears the static box list after the update, as after an insert.
                            AppCache.BoxList = null;
                            var boxMASList = AppCache.BoxList;
                            #endregion
                        }
                    }
                    else
                    {
                        throw new Exception(ErrorGroupList);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsAlreadyExisit;
        }
        /// <summary>
        /// This method used for BoxMASDTO GetAll BL 28/12/2022
        /// </summary>
        /// <returns></returns>
        public IEnumerable<object>? ListCustom()
        {
            List<BoxMASDTO>? BoxMASList = null;
            BoxMASDBMgr dbMgr = null;
            List<RackMASDTO> RackMASList = null;
            List<StoreMASDTO> StoreList = null;
            List<RowMASDTO> RowList = null;
            List<RoomMASDTO> RoomList = null;
            IEnumerable<object>? returnType = null;
            string eventType = null!;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: List", () => BoxMASList))
                {

                    eventType = audit.EventType;
                    // All five lists are read from Redis first; each null one is then replaced by
                    // its AppCache list.
                    RackMASList = cache.GetData<List<RackMASDTO>>("Rack");
                    BoxMASList = cache.GetData<List<BoxMASDTO>>("Box");
                    StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                    #region cache
                    obj = new AppCache(redisCacheURL);
                    RackMASList = (RackMASList == null) ? AppCache.RackList : RackMASList;
                    BoxMASList = (BoxMASList == null) ? AppCache.BoxList : BoxMASList;
                    StoreList = (StoreList == null) ? AppCache.StoreList : StoreList;
                    RowList = (RowList == null) ? AppCache.RowList : RowList;
                    RoomList = (RoomList == null) ? AppCache.RoomList : RoomList;
                    #endregion
                    // Serial counter captured by the query lambda; it increases as rows are
                    // enumerated, so the first row read gets sno 1.
                    int count = 1;
                    // The projection is deferred, so it runs when the caller enumerates it, after
                    // the audit scope has closed. Each name is the comma-joined set of names whose
                    // Id equals the box's key: no match gives "", two matches give "A,B". A null
                    // BoxMASList makes Select throw, and that exception is wrapped here.
                    returnType = BoxMASList
                                   .Select(bl => new
                                   {
                                       sno = count++,
                                       bl.Id,
                                       bl.BoxName,
                                       bl.BranchId,
                                       bl.HospitalId,
                                       RackName = string.Join(",", RackMASList.Where(rl => rl.Id == bl.RackId).Select(rl => rl.Name)),
                                       StoreName = string.Join(",", StoreList.Where(sl => sl.Id == bl.StoreId).Select(sl => sl.Name)),
                                       RowName = string.Join(",", RowList.Where(rlm => rlm.Id == bl.RowId).Select(rlm => rlm.Name)),
                                       RoomName = string.Join(",", RoomList.Where(rml => rml.Id == bl.RoomId).Select(rml => rml.Name)),
                                       bl.CreatedAt,
                                       bl.IsActive
                                   });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnType;
        }
        /// <summary>
        /// This method used for BoxMASDTO DeleteCustom BL 28-12-2022
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteCustom(int id)
        {
            BoxMASDBMgr? dbMgr = null;
            bool returnType = false;
            List<ItemStoreMappingMAPDTO> itemStoreMappingMAPDTO = null;
            string IsDependencyExisit = null;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Delete", () => id))
                {
                    #region cache
                    // The item-to-store mappings come from Redis, or from AppCache when Redis
                    // returns null.
                    itemStoreMappingMAPDTO = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    itemStoreMappingMAPDTO = (itemStoreMappingMAPDTO == null) ? AppCache.ItemStoreMappingList : itemStoreMappingMAPDTO;
                    #endregion
                    // Counts distinct mapping ids that point at this box with IsActive and
                    // IsDeleted both true.
                    int mMASDTODependencyExisit = ((from rl in itemStoreMappingMAPDTO
                                                    where rl.BoxId == id && rl.IsActive && rl.IsDeleted == true
                                                    select rl.Id).Distinct()).Count();
                    // If any such mapping is found, the reply is "Item" and no delete is
                    // attempted.
                    if (mMASDTODependencyExisit > 0)
                    {
                        IsDependencyExisit = "Item";
                    }
                    else
                    {
                        dbMgr = new BoxMASDBMgr();
                        // Otherwise the reply is the data layer's delete result as text, such as
                        // "True".
                        IsDependencyExisit = Convert.ToString(dbMgr.Delete(id));
                        #region cache
                        obj = new AppCache(redisCacheURL);
                        // Clears the static box list after the delete.
                        AppCache.BoxList = null;
                        var boxMASDTOList = AppCache.BoxList;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsDependencyExisit;
        }


        /// <summary>
        /// This method used for BoxMASDTO Active status BL 19/06/2023
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        public string Active(int id,bool Status)
        {
            BoxMASDBMgr? dbMgr = null;
            bool returnType = false;
            List<ItemStoreMappingMAPDTO> itemStoreMappingMAPDTO = null;
            string IsDependencyExisit = null;
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("BoxMAS: Delete", () => id))
                {
                    #region cache
                    itemStoreMappingMAPDTO = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    itemStoreMappingMAPDTO = (itemStoreMappingMAPDTO == null) ? AppCache.ItemStoreMappingList : itemStoreMappingMAPDTO;
                    #endregion
                    // Uses the same dependency rule as DeleteCustom, so a box with matching
                    // mappings keeps its status and the reply is "Item".
                    int mMASDTODependencyExisit = ((from rl in itemStoreMappingMAPDTO
                                                    where rl.BoxId == id && rl.IsActive && rl.IsDeleted == true
                                                    select rl.Id).Distinct()).Count();
                    if (mMASDTODependencyExisit > 0)
                    {
                        IsDependencyExisit = "Item";
                    }
                    else
                    {
                        dbMgr = new BoxMASDBMgr();
                        // Otherwise it passes the id and status to the data layer and returns that
                        // result as text, then clears the box list below.
                        IsDependencyExisit = Convert.ToString(dbMgr.Active(id, Status));
                        #region cache
                        obj = new AppCache(redisCacheURL);
                        AppCache.BoxList = null;
                        var boxMASDTOList = AppCache.BoxList;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsDependencyExisit;
        }

        #endregion
    }
}

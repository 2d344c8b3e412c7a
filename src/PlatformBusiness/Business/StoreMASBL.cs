/*
 * Store master business logic. It checks, creates, updates, lists, deletes and toggles store
 * records, and answers lookups about how stores link to each other. Reads take the store,
 * store-mapping, type, category, item and location lists from the Redis-backed CacheService. Any
 * list that comes back null is taken instead from the matching static AppCache property. The lists
 * are then joined and filtered in memory with LINQ. Writes go through StoreMASDBMgr, and after a
 * successful custom write the AppCache store lists are set to null and read back. Two methods also
 * call an external API, using the organization settings held in the cache. Each method except the
 * constructor rethrows any failure as a new Exception with the same message and the original as
 * the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using CoreDomain;
using CoreRules;
using PlatformDataAccess;
using PlatformDataAccess.DataAccessMgr;
using System.Data;
using System.Data.SqlClient;
using Audit.Core;
using GarvenorOnePlatform;
using StackExchange.Redis;
using Newtonsoft.Json;
using PlatformBase;
using System.Web;
using Newtonsoft.Json.Linq;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Every operation except ListByHMSUserId opens an Audit.NET AuditScope around its work.
    /// ListByHMSUserId gets its scope only through its call to ListCustom. A scope is disposed when
    /// its using block exits, including when an exception leaves the block.
    /// </summary>
    public class StoreMASBL : IStoreMASBL
    {
        /// <summary>
        /// This field is static, so every instance shares it. Each constructor call replaces it
        /// with a new CacheService, and the most recently built instance decides which connection
        /// all instances use.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// This static field is reassigned with a new AppCache before every fallback to, or reset
        /// of, the static AppCache lists. The methods read those lists through the AppCache type
        /// itself, not through this field.
        /// </summary>
        public static AppCache obj;
        object result;
        int statusCode;
        object json;
        /// <summary>
        /// The value is read from configuration once per instance and passed to Convert.ToInt32
        /// when filtering organization settings. It must be a numeric string, or those filters
        /// throw a FormatException, which is wrapped by the catch blocks.
        /// </summary>
        string ModuleId = PlatformBaseLibrary.DataFactory.GetConfiguration()["ModuleId"];
        /// <summary>
        /// This one connection string serves both the shared CacheService and every AppCache
        /// instance created in the methods.
        /// </summary>
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// LoadBranch and ListByUserId use this client to call the external API. Its List method
        /// fills the json, statusCode and response arguments by reference.
        /// </summary>
        WebClient<string> objweb = new WebClient<string>();
        string exceptionMessage = "";
        /// <summary>
        /// ListByUserId writes this instance field because it declares no local of the same name.
        /// Concurrent calls on one instance therefore share this value. LoadBranch declares its own
        /// local dataresult instead.
        /// </summary>
        string dataresult = "";
        public StoreMASBL()
        {
            // Assigning the static cache in the constructor means a method run on any instance
            // uses the connection from the latest construction.
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// The store is validated first, and a validation failure throws the rule message. Next, a
        /// case-insensitive duplicate-name check is made within the same HospitalId and BranchId,
        /// among rows whose IsDeleted is true. A duplicate returns "Already" and nothing is
        /// written. Otherwise the database result is returned as a string and the cached store
        /// lists are reset. For example, if "Main Store" already exists for hospital 1 and branch
        /// 2, a new "main store" for the same pair returns "Already", while the same name for
        /// branch 3 is created.
        /// </summary>
        public string CreateCustom(StoreMASDTO objStoreMAS)
        {
            string result = null;
            StoreMASDBMgr objStoreMASMgr = null;
            List<StoreMASDTO> StoreList;
            try
            {
                // The DTO is the audit target, so the audit event records the store being created.
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Create", () => objStoreMAS))
                {
                    string message = string.Empty;
                    if (StoreMASRules.IsValid(objStoreMAS, out message))
                    {
                        // The "Store" cache key holds the full store list, and it serves as the
                        // source for the duplicate check.
                        StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                        obj = new AppCache(redisCacheURL);
                        // If Redis holds nothing under "Store", the static AppCache.StoreList is
                        // used. If that is also null, the Where below throws, and the catch wraps
                        // the exception.
                        StoreList = (StoreList == null) ? AppCache.StoreList : StoreList;
                        // ToLower is called on both the stored name and the incoming name, so a
                        // null Name on either side throws a NullReferenceException. That exception
                        // surfaces through the catch.
                        if (StoreList.Where(rl => rl.Name.ToLower() == objStoreMAS.Name.ToLower() && rl.IsDeleted == true && rl.HospitalId == objStoreMAS.HospitalId && rl.BranchId == objStoreMAS.BranchId).Select(rl => rl.Name).Count() > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            objStoreMASMgr = new StoreMASDBMgr();
                            // Whatever the manager's Create returns is converted to a string and
                            // becomes the method's result.
                            result = Convert.ToString(objStoreMASMgr.Create(objStoreMAS));
                            obj = new AppCache(redisCacheURL);
                            // Both store lists are set to null, and each is then read back through
                            // its getter. Later calls that fall back to AppCache therefore do not
                            // see the list from before the write. The values read back are not
                            // used here.
                            AppCache.StoreList = null;
                            List<StoreMASDTO> StoreList1 = AppCache.StoreList;
                            AppCache.StoreMappingList = null;
                            List<StoreMappingMAPDTO> StoreMappingList = AppCache.StoreMappingList;
                        }
                    }
                    else
                    {
                        // The rule message is thrown here and then wrapped again by the catch
                        // below, so callers receive it as the outer message with an inner
                        // exception.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// This follows CreateCustom, except that the duplicate check skips the record being
        /// updated (rl.Id != objStoreMAS.Id), so a store may keep its own name. For example, if
        /// store 5 is "Pharmacy", saving store 5 as "pharmacy" passes. Renaming store 6 to
        /// "pharmacy" in the same hospital and branch returns "Already".
        /// </summary>
        public string UpdateCustom(StoreMASDTO objStoreMAS)
        {
            string result = null;
            bool isSuccess = false;
            StoreMASDBMgr objStoreMASMgr = null;
            List<StoreMASDTO> StoreList;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Update", () => objStoreMAS))
                {
                    string message = string.Empty;
                    if (StoreMASRules.IsValid(objStoreMAS, out message))
                    {
                        StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                        obj = new AppCache(redisCacheURL);
                        StoreList = (StoreList == null) ? AppCache.StoreList : StoreList;
                        // The name match is again case-insensitive and limited to the same
                        // HospitalId and BranchId. It also considers only rows whose IsDeleted is
                        // true.
                        if (StoreList.Where(rl => rl.Name.ToLower() == objStoreMAS.Name.ToLower() && rl.Id != objStoreMAS.Id && rl.IsDeleted == true && rl.HospitalId == objStoreMAS.HospitalId && rl.BranchId == objStoreMAS.BranchId).Select(rl => rl.Name).Count() > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            objStoreMASMgr = new StoreMASDBMgr();
                            // The manager's Update result is converted to a string, giving the
                            // text form of its return value.
                            result = Convert.ToString(objStoreMASMgr.Update(objStoreMAS));
                            obj = new AppCache(redisCacheURL);
                            // The same cache reset as in CreateCustom runs here, so later
                            // fallbacks to AppCache do not see the list from before the update.
                            AppCache.StoreList = null;
                            List<StoreMASDTO> StoreList1 = AppCache.StoreList;
                            AppCache.StoreMappingList = null;
                            List<StoreMappingMAPDTO> StoreMappingList = AppCache.StoreMappingList;
                        }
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
            return result;
        }
        /// <summary>
        /// The method returns one projected row for the store with this id. The fields in that row
        /// depend on the store's StoreTypeId: 1, 2 or anything else. Linked store ids are returned
        /// as sequences of strings, taken from the "StoreMapping" list. In that list StoreId is the
        /// linking store and StoreMappingId is the linked store.
        /// </summary>
        public IEnumerable<object> GetByIdCustom(int id)
        {
            List<StoreMASDTO> StoreList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;
            StoreMASDTO objSLDTO = null;
            StoreMASDBMgr objStoreMASMgr = new StoreMASDBMgr();
            IEnumerable<object> chk1 = null;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: GetById", () => id))
                {
                    StoreList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    obj = new AppCache(redisCacheURL);
                    StoreList = (StoreList == null) ? AppCache.StoreList : StoreList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;
                    // If no store has this id, FirstOrDefault gives the default StoreTypeId. That
                    // matches neither 1 nor 2, so the else branch runs, and because its Where
                    // matches nothing the result is an empty list.
                    var t = StoreList.Where(l1 => l1.Id == id).Select(l1 => l1.StoreTypeId).FirstOrDefault();
                    if (t == 1)
                    {
                        // For type 1, DepStoreId lists the StoreMappingId of every mapping whose
                        // StoreId is this store and whose IsActive and IsDeleted are both true.
                        // For example, mappings 4→7 and 4→9 give ["7","9"] for store 4.
                        chk1 = StoreList.Where(sl => sl.Id == id)
                        .Select(sl => new
                        {
                            Id = sl.Id,
                            StoreTypeId = sl.StoreTypeId,
                            Name = sl.Name,
                            Code = sl.Code,
                            HospitalId = sl.HospitalId,
                            DepStoreId = StoreMappingList.Where(sml => sl.Id == id && sl.Id == sml.StoreId && sml.IsActive == true && sml.IsDeleted == true).Select(sml => String.Join(",", sml.StoreMappingId)),
                            BranchId = sl.BranchId,
                            ManagedBy = sl.ManagedBy,
                            IsBranchId = sl.IsBranchId,
                            TransactionBilling = sl.TransactionBilling,
                            Remarks = sl.Remarks,
                        }).Distinct().ToList();
                    }
                    else if (t == 2)
                    {
                        // For type 2, the method collects two groups of links. MainStoreId holds
                        // type-1 stores whose mapping points at this store. SubStoreId holds
                        // type-3 stores that this store's mappings point at. For example, with
                        // mappings 1→4 (store 1 is type 1) and 4→9 (store 9 is type 3), store 4
                        // gets MainStoreId ["1"] and SubStoreId ["9"].
                        chk1 = StoreList.Where(sl => sl.Id == id).Select(sl => new
                        {
                            Id = sl.Id,
                            StoreTypeId = sl.StoreTypeId,
                            Name = sl.Name,
                            Code = sl.Code,
                            HospitalId = sl.HospitalId,
                            MainStoreId = StoreList.Join(StoreMappingList, sl1 => sl1.Id, sml => sml.StoreId, (sl1, sml) => new { sl1, sml })
                            .Where(c => c.sl1.StoreTypeId == 1 && c.sml.StoreMappingId == id && c.sml.IsActive == true && c.sml.IsDeleted == true)
                            .Select(c => String.Join(",", c.sml.StoreId)),
                            SubStoreId = StoreList.Join(StoreMappingList, sl1 => sl1.Id, sml => sml.StoreMappingId, (sl1, sml) => new { sl1, sml })
                            .Where(c => c.sl1.StoreTypeId == 3 && c.sml.StoreId == id && c.sml.IsActive == true && c.sml.IsDeleted == true)
                            .Select(c => String.Join(",", c.sml.StoreMappingId)),
                            BranchId = sl.BranchId,
                            ManagedBy = sl.ManagedBy,
                            TransactionBilling = sl.TransactionBilling,
                            IsBranchId = sl.IsBranchId,
                            Remarks = sl.Remarks,
                        }).Distinct().ToList();
                    }
                    else
                    {
                        // For any other type, including a missing store, MainStoreId lists the
                        // StoreId of each mapping that targets this store. DepStoreId and
                        // SubStoreId are the DepartmentId and SubDepartmentId of the first such
                        // mapping, or their defaults when no mapping matches.
                        chk1 = StoreList.Where(sl => sl.Id == id)
                        .Select(sl => new
                        {
                            Id = sl.Id,
                            StoreTypeId = sl.StoreTypeId,
                            Name = sl.Name,
                            Code = sl.Code,
                            HospitalId = sl.HospitalId,
                            MainStoreId = StoreMappingList
                            .Where(sml => sml.StoreMappingId == sl.Id && sl.Id == id && sml.IsActive == true && sml.IsDeleted == true)
                            .Select(sml => String.Join(",", sml.StoreId)),
                            DepStoreId = StoreMappingList
                            .Where(sml => sml.StoreMappingId == sl.Id && sl.Id == id && sml.IsActive == true && sml.IsDeleted == true)
                            .Select(sml => sml.DepartmentId).FirstOrDefault(),
                            SubStoreId = StoreMappingList
                            .Where(sml => sml.StoreMappingId == sl.Id && sl.Id == id && sml.IsActive == true && sml.IsDeleted == true)
                            .Select(sml => sml.SubDepartmentId).FirstOrDefault(),
                            BranchId = sl.BranchId,
                            IsBranchId = sl.IsBranchId,
                            ManagedBy = sl.ManagedBy,
                            TransactionBilling = sl.TransactionBilling,
                            Remarks = sl.Remarks,
                        }).Distinct().ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return chk1;
        }
        /// <summary>
        /// The method loads one store from the database and treats its SubStoreId, DepStoreId and
        /// MainStoreId as comma-separated id strings. It fetches each listed store and maps that
        /// store's Name to its TotalValue in three dictionaries. It returns an object holding the
        /// main store record and the three dictionaries.
        /// </summary>
        public object GetStoreDetailsById(int StoreId)
        {
            CustomStoreMASDTO StoreDetail = null;
            CustomStoreMASDTO mainStore = null;
            StoreMASDBMgr objStoreMASMgr = new StoreMASDBMgr();
            Dictionary<string, object> SubStores1 = new Dictionary<string, object>();
            Dictionary<string, object> DepStores1 = new Dictionary<string, object>();
            Dictionary<string, object> Stores = new Dictionary<string, object>();
            try
            {
                // The audit event reuses the "StoreMAS: GetById" label, with the store id as its
                // target.
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: GetById", () => StoreId))
                {
                    StoreDetail = objStoreMASMgr.GetStoreDetailsById(StoreId);
                    // The first record is kept in mainStore because StoreDetail is overwritten
                    // inside each loop below.
                    mainStore = StoreDetail;
                    // A null id string makes Split throw. An empty string splits into a single
                    // empty piece, which the loop skips. For example, "3,5," splits into "3", "5"
                    // and "", so two lookups run.
                    string[] SubStores = StoreDetail.SubStoreId.Split(',');
                    string[] DepStores = StoreDetail.DepStoreId.Split(',');
                    string[] MainStores = StoreDetail.MainStoreId.Split(',');
                    foreach (string SubStore in SubStores)
                    {
                        if (SubStore != "")
                        {
                            // Convert.ToInt32 accepts surrounding spaces, such as " 5", but it
                            // throws a FormatException for any piece that is not numeric.
                            int subStoreId = Convert.ToInt32(SubStore);
                            StoreDetail = objStoreMASMgr.GetStoreDetailsById(subStoreId);
                            // Dictionary.Add throws if two listed stores have the same Name. The
                            // exception is wrapped by the catch, and the whole call fails.
                            SubStores1.Add(StoreDetail.Name, StoreDetail.TotalValue);
                        }
                    }
                    foreach (string DepStore in DepStores)
                    {
                        if (DepStore != "")
                        {
                            int subStoreId = Convert.ToInt32(DepStore);
                            StoreDetail = objStoreMASMgr.GetStoreDetailsById(subStoreId);
                            DepStores1.Add(StoreDetail.Name, StoreDetail?.TotalValue);
                        }
                    }
                    foreach (string MainStore in MainStores)
                    {
                        if (MainStore != "")
                        {
                            int mainStoreId = Convert.ToInt32(MainStore);
                            StoreDetail = objStoreMASMgr.GetStoreDetailsById(mainStoreId);
                            Stores.Add(StoreDetail.Name, StoreDetail.TotalValue);
                        }
                    }
                    // The anonymous object takes its property names from the locals: mainStore,
                    // SubStores1, DepStores1 and Stores.
                    var obj = new
                    {
                        mainStore,
                        SubStores1,
                        DepStores1,
                        Stores
                    };
                    return obj;
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// The method lists every store with an IsDeleted of true that has a matching store type.
        /// Each row carries a running serial number and the type name. It also carries counts of
        /// linked stores, of active category mappings, and of items whose ItemTypeId matches one of
        /// the store's active categories.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<StoreMASDTO> StoreMASList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;
            List<StoreTypeMASDTO> StoreTypeList = null;
            List<StoreCategoryMappingDTO> StoreCategoryList = null;
            List<ItemMASDTO> ItemMASList = null;
            StoreMASDBMgr objStoreMASMgr = null;
            IEnumerable<object> chk = null;
            string str = null;
            try
            {
                // The audit target lambda captures StoreMASList, so it reflects whatever that
                // variable holds when Audit.NET evaluates it.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: List", () => StoreMASList))
                {
                    str = auditScope.EventType;
                   
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    StoreTypeList = cache.GetData<List<StoreTypeMASDTO>>("StoreType");
                    StoreCategoryList = cache.GetData<List<StoreCategoryMappingDTO>>("StoreCategoryMapping");
                    obj = new AppCache(redisCacheURL);
                    // Each of the five lists falls back to its static AppCache counterpart when
                    // Redis returns null for its key.
                    ItemMASList = (ItemMASList == null) ? AppCache.ItemMASList : ItemMASList;
                    StoreMASList = (StoreMASList == null) ? AppCache.StoreList : StoreMASList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;
                    StoreTypeList = (StoreTypeList == null) ? AppCache.StoreTypeList : StoreTypeList;
                    StoreCategoryList = (StoreCategoryList == null) ? AppCache.StoreCategoryMappingList : StoreCategoryList;
                    // SNo is produced by count++ captured in the lambda. The query is returned
                    // without being evaluated, so numbering happens only at enumeration and
                    // continues from the last value on each further enumeration. Errors raised
                    // during that later enumeration occur outside the try and are not wrapped by
                    // the catch.
                    int count = 1;
                    // The inner join on StoreTypeId drops any store whose type id has no row in
                    // the "StoreType" list.
                    chk = StoreMASList.Join(StoreTypeList, sl => sl.StoreTypeId, st => st.Id, (sl, st) => new { sl, st }).Where(c => c.sl.IsDeleted == true).
                        Select(c => new
                        {
                            SNo = count++,
                            StoreTypeId = c.sl.StoreTypeId,
                            Id = c.sl.Id,
                            Name = c.sl.Name,
                            Code = c.sl.Code,
                            StoreTypeName = c.st.StoreTypeName,
                            BranchId = c.sl.BranchId,
                            HospitalId = c.sl.HospitalId,
                            TransactionBilling = (c.sl.TransactionBilling == true) ? "YES" : "NO",
                            SubStores = (c.sl.StoreTypeId == 1 || c.sl.StoreTypeId == 2 || c.sl.StoreTypeId == 3) ? StoreMappingList.Where(sm => sm.StoreMappingId == c.sl.Id && sm.IsDeleted == true).Select(sm => sm.StoreId).Count() : 0,
                            DepStores = (c.sl.StoreTypeId == 1 || c.sl.StoreTypeId == 2) ? StoreMappingList.Where(sm => sm.StoreId == c.sl.Id && sm.IsDeleted == true).Select(sm => sm.StoreMappingId).Count() : 0,
                            ItemCategoryCounts = StoreCategoryList.Where(scl => scl.StoreId == c.sl.Id && scl.IsActive == true && scl.IsDeleted == true).Select(scl => scl.Id).Count(),
                            ItemCategoryCountsInStore = StoreCategoryList.Join(ItemMASList, scl => scl.ItemCategoryId, itm => itm.ItemTypeId, (scl, itm) => new { scl, itm }).Where(ci => ci.scl.StoreId == c.sl.Id && ci.scl.IsActive == true && ci.scl.IsDeleted == true).Select(ci => ci.itm.Id).Count(),
                            IsActive = c.sl.IsActive,
                            IsBranchId = c.sl.IsBranchId,
                            ManagedBy = c.sl.ManagedBy,
                        });
                }

            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return chk;
        }

        /// <summary>
        /// The method returns the stores linked to the given store, with each linked store's id,
        /// name, code and type. Which links are included depends on the given store's type, read
        /// from the cached store list. In these joins sm is the store row and sl is the mapping
        /// row.
        /// </summary>
        public IEnumerable<object> GetStoreByStoreId(int StoreId)
        {
            List<StoreMASDTO> StoreMASList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;
            List<StoreTypeMASDTO> StoreTypeList = null;
            StoreMASDBMgr objStoreMASMgr = null;
            IEnumerable<object> chk = null;
            string str = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: List", () => StoreMASList))
                {
                    str = auditScope.EventType;
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    StoreTypeList = cache.GetData<List<StoreTypeMASDTO>>("StoreType");
                    obj = new AppCache(redisCacheURL);
                    StoreMASList = (StoreMASList == null) ? AppCache.StoreList : StoreMASList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;
                    StoreTypeList = (StoreTypeList == null) ? AppCache.StoreTypeList : StoreTypeList;

                    // If the store is not found, FirstOrDefault yields null, which is neither 1
                    // nor 2, so the else branch runs.
                    int? storetypeId = StoreMASList.Where(l1 => l1.Id == StoreId).Select(l1 => l1.StoreTypeId).FirstOrDefault();
                    if (storetypeId == 1)
                    {
                        // For type 1, the method returns the stores that this store's mappings
                        // point at (mapping StoreId is this store, joined on StoreMappingId). A
                        // target store must be active and have an IsDeleted of true.
                        chk = StoreMASList.Join(StoreMappingList, sm => sm.Id, sl => sl.StoreMappingId, (sm, sl) => new { sm, sl }).Where(c => c.sl.StoreId == StoreId && c.sl.IsDeleted == true && c.sm.IsActive == true && c.sl.IsDeleted == true && c.sm.IsDeleted == true).
                            
                            Select(c => new
                            {
                                DepStoreId = c.sl.StoreMappingId,
                                DepStoreName = c.sm.Name,
                                DepStoreCode = c.sm.Code,
                                DepStoreTypeId = c.sm.StoreTypeId,
                            });
                    }
                    else if (storetypeId == 2)
                    {
                        // For type 2, the result combines the stores that point at this one with
                        // the stores this one points at. Union removes rows that are equal in all
                        // four fields, so a store linked in both directions appears once.
                        chk = StoreMASList.Join(StoreMappingList, sm => sm.Id, sl => sl.StoreId, (sm, sl) => new { sm, sl }).Where(c => c.sl.StoreMappingId == StoreId && c.sl.IsDeleted == true && c.sm.IsActive == true && c.sl.IsDeleted == true && c.sm.IsDeleted == true).
                           Select(c => new
                           {
                               DepStoreId = c.sl.StoreId,
                               DepStoreName = c.sm.Name,
                               DepStoreCode = c.sm.Code,
                               DepStoreTypeId = c.sm.StoreTypeId
                           }).Union(StoreMASList.Join(StoreMappingList, sm => sm.Id, sl => sl.StoreMappingId, (sm, sl) => new { sm, sl }).Where(c => c.sl.StoreId == StoreId && c.sl.IsDeleted == true && c.sm.IsActive == true && c.sl.IsDeleted == true && c.sm.IsDeleted == true).
                           Select(c => new
                           {
                               DepStoreId = c.sl.StoreMappingId,
                               DepStoreName = c.sm.Name,
                               DepStoreCode = c.sm.Code,
                               DepStoreTypeId = c.sm.StoreTypeId
                           }));
                    }
                    else
                    {
                        // For any other type, only the stores whose mappings point at this store
                        // are returned, joined on the mapping's StoreId.
                        chk = StoreMASList.Join(StoreMappingList, sm => sm.Id, sl => sl.StoreId, (sm, sl) => new { sm, sl }).Where(c => c.sl.StoreMappingId == StoreId && c.sl.IsDeleted == true && c.sm.IsActive == true && c.sl.IsDeleted == true && c.sm.IsDeleted == true).

                           Select(c => new
                           {
                               DepStoreId = c.sl.StoreId,
                               DepStoreName = c.sm.Name,
                               DepStoreCode = c.sm.Code,
                               DepStoreTypeId = c.sm.StoreTypeId
                           });
                    }

                }

            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return chk;
        }
        /// <summary>
        /// Before deleting, the method checks for dependents and returns the name of the first kind
        /// found, in a fixed order. For types 1 and 2 it checks active store mappings first
        /// ("Another Store"). For all types it then checks rooms, racks, rows, boxes and item-store
        /// mappings, each filtered by StoreId with IsActive and IsDeleted true. Only when none
        /// exist does the database Delete run. For example, a type-1 store with no mappings, no
        /// rooms and two racks returns "Rack" even if it also has items.
        /// </summary>
        public string DeleteCustom(int id)

        {
            StoreMASDBMgr objStoreMASMgr = null;

            bool isSuccess = false;

            List<BoxMASDTO> BoxList = null;
            List<RackMASDTO> RackList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<RoomMASDTO> RoomList = null;
            List<RowMASDTO> RowList = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;

            string result = null;

            try
            {

                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Delete", () => id))
                {
                    ItemStoreMappingList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                    RackList = cache.GetData<List<RackMASDTO>>("Rack");
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    obj = new AppCache(redisCacheURL);
                    // Each location list falls back to its static AppCache property when its cache
                    // key is empty. The method needs all seven lists before any check runs.
                    RowList = (RowList == null) ? AppCache.RowList : RowList;
                    RoomList = (RoomList == null) ? AppCache.RoomList : RoomList;
                    RackList = (RackList == null) ? AppCache.RackList : RackList;
                    BoxList = (BoxList == null) ? AppCache.BoxList : BoxList;
                    StoreMASList = (StoreMASList == null) ? AppCache.StoreList : StoreMASList;
                    ItemStoreMappingList = (ItemStoreMappingList == null) ? AppCache.ItemStoreMappingList : ItemStoreMappingList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;

                    // A store id that is absent from the list gives a type that is neither 1 nor
                    // 2, so the else branch runs. If every count there is zero, the Delete call is
                    // still made.
                    var t = StoreMASList.Where(l1 => l1.Id == id).Select(l1 => l1.StoreTypeId).FirstOrDefault();
                    if (t == 1 || t == 2)
                    {
                        // Only mappings where this store is the StoreId count here, and store
                        // types other than 1 and 2 skip this check entirely.
                        var chk = StoreMappingList.Where(sl => sl.StoreId == id && sl.IsActive == true && sl.IsDeleted == true).Select(sl => sl.Id).Any();
                        if (chk)
                        {
                            result = "Another Store";
                        }
                        else
                        {
                            var roomlist = RoomList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                            if (roomlist >0)
                            {
                                result = "Room";
                            }
                            else
                            {
                                var racklist = RackList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                if (racklist >0)
                                {
                                    result = "Rack";
                                }
                                else
                                {
                                    var rowlist = RowList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                    if (rowlist >0)
                                    {
                                        result = "Row";
                                    }
                                    else
                                    {
                                        var boxlist = BoxList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                        if (boxlist>0)
                                        {
                                            result = "Box";
                                        }
                                        else
                                        {
                                            var itemstoremappping = ItemStoreMappingList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                            if (itemstoremappping> 0)
                                            {
                                                result = "Item";
                                            }
                                            else
                                            {
                                                objStoreMASMgr = new StoreMASDBMgr();
                                                // The manager's Delete result is converted to a
                                                // string, so callers can tell this outcome apart
                                                // from the dependency names returned above.
                                                result = Convert.ToString(objStoreMASMgr.Delete(id));
                                                obj = new AppCache(redisCacheURL);
                                                // Both the store list and the mapping list are
                                                // reset, because a deleted store can appear in
                                                // either.
                                                AppCache.StoreList = null;
                                                List<StoreMASDTO> StoreList = AppCache.StoreList;
                                                AppCache.StoreMappingList = null;
                                                List<StoreMappingMAPDTO> StoreMappingList1 = AppCache.StoreMappingList;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // For store types other than 1 and 2, the check starts at rooms, because
                        // these types are not checked for store mappings.
                        var roomlist = RoomList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                        if (roomlist >0)
                        {
                            result = "Room";
                        }
                        else
                        {
                            var racklist = RackList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                            if (racklist >0)
                            {
                                result = "Rack";
                            }
                            else
                            {
                                var rowlist = RowList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                if (rowlist>0)
                                {
                                    result = "Row";
                                }
                                else
                                {
                                    var boxlist = BoxList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                    if (boxlist >0)
                                    {
                                        result = "Box";
                                    }
                                    else
                                    {
                                        var itemstoremappping = ItemStoreMappingList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                        if (itemstoremappping > 0)
                                        {
                                            result = "Item";
                                        }
                                        else
                                        {
                                            objStoreMASMgr = new StoreMASDBMgr();
                                            result = Convert.ToString(objStoreMASMgr.Delete(id));
                                            obj = new AppCache(redisCacheURL);
                                            AppCache.StoreList = null;
                                            List<StoreMASDTO> StoreList = AppCache.StoreList;
                                            AppCache.StoreMappingList = null;
                                            List<StoreMappingMAPDTO> StoreMappingList1 = AppCache.StoreMappingList;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }

            catch (Exception ex)
            { 
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// The method uses the same dependency checks, in the same order, as DeleteCustom, and
        /// returns the same names. When no dependents exist it calls the manager's Active with the
        /// requested Status. The checks run whatever Status is passed, so a store with dependents
        /// is refused in both directions. Only AppCache.StoreList is reset afterwards.
        /// </summary>
        public string Active(int id, bool Status)
        {
            StoreMASDBMgr objStoreMASMgr = null;

            bool isSuccess = false;

            List<BoxMASDTO> BoxList = null;
            List<RackMASDTO> RackList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<RoomMASDTO> RoomList = null;
            List<RowMASDTO> RowList = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;

            string result = null;

            try
            {

                // The audit event is labelled "StoreMAS: Delete" even though this path changes the
                // active status.
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Delete", () => id))
                {
                    ItemStoreMappingList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                    RackList = cache.GetData<List<RackMASDTO>>("Rack");
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    obj = new AppCache(redisCacheURL);
                    RowList = (RowList == null) ? AppCache.RowList : RowList;
                    RoomList = (RoomList == null) ? AppCache.RoomList : RoomList;
                    RackList = (RackList == null) ? AppCache.RackList : RackList;
                    BoxList = (BoxList == null) ? AppCache.BoxList : BoxList;
                    StoreMASList = (StoreMASList == null) ? AppCache.StoreList : StoreMASList;
                    ItemStoreMappingList = (ItemStoreMappingList == null) ? AppCache.ItemStoreMappingList : ItemStoreMappingList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;

                    var t = StoreMASList.Where(l1 => l1.Id == id).Select(l1 => l1.StoreTypeId).FirstOrDefault();
                    if (t == 1 || t == 2)
                    {
                        // When a type-1 or type-2 store is linked to another store, the status
                        // change is refused with "Another Store".
                        var chk = StoreMappingList.Where(sl => sl.StoreId == id && sl.IsActive == true && sl.IsDeleted == true).Select(sl => sl.Id).Any();
                        if (chk)
                        {
                            result = "Another Store";
                        }
                        else
                        {
                            var roomlist = RoomList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                            if (roomlist>0)
                            {
                                result = "Room";
                            }
                            else
                            {
                                var racklist = RackList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                if (racklist > 0)
                                {
                                    result = "Rack";
                                }
                                else
                                {
                                    var rowlist = RowList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                    if (rowlist > 0)
                                    {
                                        result = "Row";
                                    }
                                    else
                                    {
                                        var boxlist = BoxList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                        if (boxlist > 0)
                                        {
                                            result = "Box";
                                        }
                                        else
                                        {
                                            var itemstoremappping = ItemStoreMappingList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                            if (itemstoremappping > 0)
                                            {
                                                result = "Item";
                                            }
                                            else
                                            {
                                                objStoreMASMgr = new StoreMASDBMgr();
                                                // The manager result is converted to a string and
                                                // returned, and it is not checked against Status.
                                                result = Convert.ToString(objStoreMASMgr.Active(id, Status));
                                                obj = new AppCache(redisCacheURL);
                                                // Only the store list is reset, because this path
                                                // changes only the store record's status.
                                                AppCache.StoreList = null;
                                                List<StoreMASDTO> StoreList = AppCache.StoreList;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        var roomlist = RoomList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                        if (roomlist > 0)
                        {
                            result = "Room";
                        }
                        else
                        {
                            var racklist = RackList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                            if (racklist > 0)
                            {
                                result = "Rack";
                            }
                            else
                            {
                                var rowlist = RowList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                if (rowlist > 0)
                                {
                                    result = "Row";
                                }
                                else
                                {
                                    var boxlist = BoxList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                    if (boxlist > 0)
                                    {
                                        result = "Box";
                                    }
                                    else
                                    {
                                        var itemstoremappping = ItemStoreMappingList.Where(rl => rl.StoreId == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                                        if (itemstoremappping > 0)
                                        {
                                            result = "Item";
                                        }
                                        else
                                        {
                                            // Store types other than 1 and 2 reach the status
                                            // update after the five location and item checks, with
                                            // no store-mapping check.
                                            objStoreMASMgr = new StoreMASDBMgr();
                                            result = Convert.ToString(objStoreMASMgr.Active(id, Status));
                                            obj = new AppCache(redisCacheURL);
                                            AppCache.StoreList = null;
                                            List<StoreMASDTO> StoreList = AppCache.StoreList;
                                        }
                                    }
                                }
                            }
                        }
                    }
                   
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// The method looks up the organization settings for this OrganizationId and the configured
        /// ModuleId. It calls the "BranchMaster/List" endpoint on the first match's
        /// AuthorizationApiUrl and returns the "result" token of the reply.
        /// </summary>
        public object LoadBranch(int OrganizationId)
        {
            object json = null;
            int statusCode = 0;
            string response = "";
            string exceptionMessage = null;
            string dataresult = "";
            List<OrganizationConfigDTO> organizationset = null;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("Store: List", () => ""))
                {
                    exceptionMessage = auditScope.EventType;
                    // No AppCache fallback is used here. A null from the cache makes the Where
                    // below throw, and the catch wraps the exception.
                    organizationset = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                    organizationset = organizationset.Where(x => x.OrganizationId == OrganizationId && x.ModuleId == Convert.ToInt32(ModuleId)).ToList();
                    var Url = "BranchMaster/List";
                    // When no settings row matches, indexing [0] throws an
                    // ArgumentOutOfRangeException before any call is made. The returned statusCode
                    // is not consulted.
                    objweb.List(organizationset[0].AuthorizationApiUrl, Url, ref json, ref statusCode, ref response);
                    // The cast to string requires the response body to be a JSON string literal
                    // whose text is itself a JSON object. That inner text is then parsed by
                    // JObject.Parse.
                    dataresult = (string)JsonConvert.DeserializeObject(json.ToString());
                    JObject apiresult = JObject.Parse(dataresult);
                    // The token is returned as is, so callers get a JToken. It is null if the
                    // reply has no "result" property.
                    return (apiresult["result"]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// This builds the same rows as ListCustom, limited to stores mapped to the given user. The
        /// user-store mappings come from the external "UserStoreMapping/List" endpoint of the
        /// organization's AuthorizationApiUrl, not from the cache.
        /// </summary>
        public IEnumerable<object> ListByUserId(int UserId, int OrganizationId)
        {
            List<StoreMASDTO> StoreMASList = null;
            List<StoreMappingMAPDTO> StoreMappingList = null;
            List<StoreTypeMASDTO> StoreTypeList = null;
            List<StoreCategoryMappingDTO> StoreCategoryList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<UserStoreMappingDTO> usermappingList = null;
            StoreMASDBMgr objStoreMASMgr = null;
            IEnumerable<object> chk = null;
            string str = null;
            object json = null;
            int statusCode = 0;
            string response = "";
            List<OrganizationConfigDTO> organizationset = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: List", () => StoreMASList))
                {
                    str = auditScope.EventType;
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMappingList = cache.GetData<List<StoreMappingMAPDTO>>("StoreMapping");
                    StoreTypeList = cache.GetData<List<StoreTypeMASDTO>>("StoreType");
                    StoreCategoryList = cache.GetData<List<StoreCategoryMappingDTO>>("StoreCategoryMapping");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = (ItemMASList == null) ? AppCache.ItemMASList : ItemMASList;
                    StoreMASList = (StoreMASList == null) ? AppCache.StoreList : StoreMASList;
                    StoreMappingList = (StoreMappingList == null) ? AppCache.StoreMappingList : StoreMappingList;
                    StoreTypeList = (StoreTypeList == null) ? AppCache.StoreTypeList : StoreTypeList;
                    StoreCategoryList = (StoreCategoryList == null) ? AppCache.StoreCategoryMappingList : StoreCategoryList;
                    
                    // As in LoadBranch, the organization settings must be present in the cache,
                    // and at least one row must match the OrganizationId and ModuleId, or the call
                    // fails before the endpoint is reached.
                    organizationset = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                    organizationset = organizationset.Where(x => x.OrganizationId == OrganizationId && x.ModuleId == Convert.ToInt32(ModuleId)).ToList();
                    var Url = "UserStoreMapping/List";
                    objweb.List(organizationset[0].AuthorizationApiUrl, Url, ref json, ref statusCode, ref response);
                    dataresult = (string)JsonConvert.DeserializeObject(json.ToString());
                    JObject apiresult = JObject.Parse(dataresult);
                    // The "result" array of the reply is converted into UserStoreMappingDTO
                    // objects. It holds every mapping the endpoint returns, and the filter below
                    // narrows it to this user.
                    List<UserStoreMappingDTO> list = apiresult["result"].ToObject<List<UserStoreMappingDTO>>();

                    usermappingList = list;

                    int count = 1;
                    // The second inner join pairs each store with each of the user's mappings that
                    // has an IsDeleted of true. A store mapped twice to the same user therefore
                    // appears twice, and a store with no mapping is left out.
                    chk = StoreMASList.Join(StoreTypeList, sl => sl.StoreTypeId, st => st.Id, (sl, st) => new { sl, st }).Join(usermappingList, c => c.sl.Id, usm => usm.StoreId, (c, usm) => new { c, usm }).Where(c => c.c.sl.IsDeleted == true && c.usm.IsDeleted == true && c.usm.UserId == UserId).
                        Select(c => new
                        {
                            SNo = count++,
                            StoreTypeId = c.c.sl.StoreTypeId,
                            Id = c.c.sl.Id,
                            Name = c.c.sl.Name,
                            Code = c.c.sl.Code,
                            StoreTypeName = c.c.st.StoreTypeName,
                            BranchId = c.c.sl.BranchId,
                            HospitalId = c.c.sl.HospitalId,
                            TransactionBilling = (c.c.sl.TransactionBilling == true) ? "YES" : "NO",
                            SubStores = (c.c.sl.StoreTypeId == 1 || c.c.sl.StoreTypeId == 2 || c.c.sl.StoreTypeId == 3) ? StoreMappingList.Where(sm => sm.StoreMappingId == c.c.sl.Id && sm.IsDeleted == true).Select(sm => sm.StoreId).Count() : 0,
                            DepStores = (c.c.sl.StoreTypeId == 1 || c.c.sl.StoreTypeId == 2) ? StoreMappingList.Where(sm => sm.StoreId == c.c.sl.Id && sm.IsDeleted == true).Select(sm => sm.StoreMappingId).Count() : 0,
                            ItemCategoryCounts = StoreCategoryList.Where(scl => scl.StoreId == c.c.sl.Id && scl.IsActive == true && scl.IsDeleted == true).Select(scl => scl.Id).Count(),
                            ItemCategoryCountsInStore = StoreCategoryList.Join(ItemMASList, scl => scl.ItemCategoryId, itm => itm.ItemTypeId, (scl, itm) => new { scl, itm }).Where(ci => ci.scl.StoreId == c.c.sl.Id && ci.scl.IsActive == true && ci.scl.IsDeleted == true).Select(ci => ci.itm.Id).Count(),
                            IsActive = c.c.sl.IsActive,
                            IsBranchId = c.c.sl.IsBranchId,
                            ManagedBy = c.c.sl.ManagedBy,
                        });
                }

            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return chk;
        }

        /// <summary>
        /// The hospital code is turned into an organization ID. The method then keeps only the
        /// ListCustom rows whose HospitalId equals that ID, by matching the text of each anonymous
        /// row's ToString output.
        /// </summary>
        public IEnumerable<object> ListByHMSUserId(string Hospitalid)
        {
            IEnumerable<object> chk = null;
            List<StoreMASDTO> StoreMASList = null;
            CommonBL commonBL = new CommonBL();
            List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
            try
            {
                OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
                // If the cache has no organization list, CommonBL.OrganizationList supplies it.
                OrganizationList = OrganizationList == null ? commonBL.OrganizationList() : OrganizationList;
                OrganizationList = OrganizationList.Where(item => item.HospitalCode == Hospitalid).ToList();
                // The result of ListCustom is enumerated once, by ToList below. Because of that,
                // the SNo values are assigned across all stores before filtering. If ten rows are
                // numbered and rows 3 and 7 match, their SNo values stay 3 and 7.
                chk = ListCustom();
                // An anonymous type's ToString prints "HospitalId = 5, TransactionBilling = …", so
                // the trailing comma keeps ID 5 from matching HospitalId 50. If no organization
                // has the code, OrganizationList[0] throws an ArgumentOutOfRangeException, which
                // is wrapped.
                chk = chk.Where(x => x.ToString().Contains($"HospitalId = {OrganizationList[0].ID},")).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return chk;
        }

        /// <summary>
        /// This create path validates and writes, with no duplicate-name check and no AppCache
        /// reset. The id returned by the manager is stored on the passed DTO, so the caller's
        /// object is changed, and that id is also returned.
        /// </summary>
        public int Create(StoreMASDTO objStoreMAS)
        {
            string result = null;
            StoreMASDBMgr objStoreMASMgr = null;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Create", () => objStoreMAS))
                {
                    string message = string.Empty;
                    if (StoreMASRules.IsValid(objStoreMAS, out message))
                    {
                        objStoreMASMgr = new StoreMASDBMgr();
                        objStoreMAS.Id = objStoreMASMgr.Create(objStoreMAS);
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
            return objStoreMAS.Id;
        }
        /// <summary>
        /// This update path validates and writes without a duplicate-name check or a cache reset,
        /// and it returns the manager's bool unchanged.
        /// </summary>
        public bool Update(StoreMASDTO objStoreMAS)
        {
            string result = null;
            bool isSuccess = false;
            StoreMASDBMgr objStoreMASMgr = null;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Update", () => objStoreMAS))
                {

                    string message = string.Empty;
                    if (StoreMASRules.IsValid(objStoreMAS, out message))
                    {
                        objStoreMASMgr = new StoreMASDBMgr();
                        isSuccess = objStoreMASMgr.Update(objStoreMAS);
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
            return isSuccess;
        }
        /// <summary>
        /// The record is read directly from the database through the manager rather than from the
        /// cache.
        /// </summary>
        public StoreMASDTO GetById(int id)
        {
            StoreMASDTO objSLDTO = null;
            StoreMASDBMgr objStoreMASMgr = new StoreMASDBMgr();
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: GetById", () => id))
                {
                    objSLDTO = objStoreMASMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSLDTO;
        }
        /// <summary>
        /// The full store list comes from the database through the manager. The empty list created
        /// first is replaced by the manager's return value.
        /// </summary>
        public List<StoreMASDTO> List()
        {
            List<StoreMASDTO> StoreMASList = null;
            StoreMASDBMgr objStoreMASMgr = null;
            string str = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: List", () => StoreMASList))
                {
                    str = auditScope.EventType;
                    objStoreMASMgr = new StoreMASDBMgr();
                    StoreMASList = new List<StoreMASDTO>();
                    StoreMASList = objStoreMASMgr.List();
                }

            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreMASList;
        }
        /// <summary>
        /// The id, date range, page number and page size are passed unchanged to the manager, which
        /// decides the filtering and paging.
        /// </summary>
        public List<StoreMASDTO> ListStoreMASByStoreTypeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StoreMASDTO> StoreMASList = null;
            StoreMASDBMgr objStoreMASMgr = null;
            string str = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: List", () => StoreMASList))
                {
                    str = auditScope.EventType;
                    objStoreMASMgr = new StoreMASDBMgr();
                    StoreMASList = new List<StoreMASDTO>();
                    StoreMASList = objStoreMASMgr.ListStoreMASByStoreTypeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreMASList;
        }
        public bool Delete(int id)
        {
            StoreMASDBMgr objStoreMASMgr = null;
            bool isSuccess = false;
            try
            {
                using (AuditScope auditScope = Audit.Core.AuditScope.Create("StoreMAS: Delete", () => id))
                {
                    objStoreMASMgr = new StoreMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return isSuccess;
        }
    }
}

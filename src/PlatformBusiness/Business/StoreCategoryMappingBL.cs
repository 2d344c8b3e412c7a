/*
 * Business-layer operations for store-to-category mappings: each method opens an Audit.NET scope,
 * checks input with StoreCategoryMappingRules where it writes, calls a freshly built
 * StoreCategoryMappingDBMgr, and rewraps any failure in a plain Exception. The custom write
 * methods then reset the shared AppCache mapping list. The custom list methods take the mapping,
 * product-type, store and group lists from the Redis-backed CacheService, falling back to AppCache
 * per list, and join them in memory into anonymous rows. The static cache and AppCache fields are
 * shared by every instance of the class.
 */
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using StackExchange.Redis;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;

namespace PlatformBusiness.Business
{
    public class StoreCategoryMappingBL : IStoreCategoryMappingBL
    {
        /// <summary>
        /// Static, so it is shared by all instances; every constructor call replaces it with a new
        /// CacheService, and the list methods use whichever instance was created last.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static and reassigned by each custom write and list method before the AppCache static
        /// lists are touched, so concurrent calls overwrite each other's instance.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Read once per instance when the object is built; the same connection string feeds both
        /// the CacheService and every AppCache created by the methods.
        /// </summary>
        private string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public StoreCategoryMappingBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Returns the new row's id as a string (an id of 42 comes back as "42"), unlike Create,
        /// which returns the int and writes it into the DTO.
        /// </summary>
        public string CreateCustom(StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string id = null;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            List<StoreCategoryMappingDTO> li = null;
            string result = null;
            try
            {
                // The target lambda reads objStoreCategoryMapping when the scope reads it, so the
                // audit sees the DTO as it stands at those moments rather than a copy.
                using (var audit = AuditScope.Create("StoreCategoryMapping: Create", () => objStoreCategoryMapping))
                {
                    string m_msg = string.Empty;
                    if (StoreCategoryMappingRules.IsValid(objStoreCategoryMapping, out m_msg))
                    {
                        objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                        result = Convert.ToString(objStoreCategoryMappingBL.Create(objStoreCategoryMapping));
                        // After a successful insert, the AppCache mapping list is nulled and then
                        // read back through its property; this runs only on the valid path, so a
                        // failed validation leaves the AppCache list as it was.
                        obj = new AppCache(redisCacheURL);
                        AppCache.StoreCategoryMappingList = null;
                        li = AppCache.StoreCategoryMappingList;
                    }
                    else
                    {
                        // Thrown inside the using block, so the audit scope is disposed before the
                        // catch below wraps the exception.
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, validation included, reaches the caller as a new Exception with
                // the same message and the original as InnerException, so callers can't catch by
                // the original type.
                throw new Exception(ex.Message, ex);
            }
            return result;

        }
        /// <summary>
        /// Convert.ToString on the bool from the data manager, so the caller receives "True" or
        /// "False" rather than a bool.
        /// </summary>
        public string UpdateCustom(StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string success = null;
            bool result = false;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            List<StoreCategoryMappingDTO> li = null;
            string rest = null;
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: Update", () => objStoreCategoryMapping))
                {
                    string m_msg = string.Empty;
                    if (StoreCategoryMappingRules.IsValid(objStoreCategoryMapping, out m_msg))
                    {
                        objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                        rest = Convert.ToString(objStoreCategoryMappingBL.Update(objStoreCategoryMapping));
                        obj = new AppCache(redisCacheURL);
                        AppCache.StoreCategoryMappingList = null;
                        li = AppCache.StoreCategoryMappingList;
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return rest;
        }

        /// <summary>
        /// Builds one summary row per store from the mapping list, with NoOfGroup counting how many
        /// mapped product types matched that store.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<StoreCategoryMappingDTO> StoreCategoryList = null;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            string EventType = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<StoreMASDTO> StoreMASList = null;

            IEnumerable<object> resolttList = null;
            try
            {

                using (var auditEvent = AuditScope.Create("StoreCategoryMapping: List", () => StoreCategoryList))
                {
                    EventType = auditEvent.EventType;
                    objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                    StoreCategoryList = new List<StoreCategoryMappingDTO>();
                    StoreCategoryList = objStoreCategoryMappingBL.List();

                    //newly included cache functionality
                    StoreCategoryList = cache.GetData<List<StoreCategoryMappingDTO>>("StoreCategoryMapping");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");

                    obj = new AppCache(redisCacheURL);
                    // Each of the three lists falls back to its AppCache counterpart on its own,
                    // so one list can come from Redis while another comes from AppCache.
                    StoreCategoryList = StoreCategoryList == null ? AppCache.StoreCategoryMappingList : StoreCategoryList;
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;

                    // The count is captured by the deferred query below, so SNo values are
                    // assigned when the result is enumerated; enumerating it a second time
                    // continues from where the first pass stopped instead of restarting at 1.
                    int count = 1;
                    // Inner joins drop mappings whose StoreId or ItemCategoryId has no match; only
                    // mappings with IsDeleted set to true are kept. The rows are then grouped per
                    // store. For example, store 5 mapped to categories 1 and 2 yields one row with
                    // NoOfGroup 2.
                    resolttList = from scm in StoreCategoryList
                                  join sm in StoreMASList
                                  on scm.StoreId equals sm.Id
                                  join pm in ProductTypeMASList
                                  on scm.ItemCategoryId equals pm.Id
                                  where scm.IsDeleted
                                  group pm
                                  by new { sm.Id, sm.Name, sm.BranchId, sm.HospitalId }
                                  into g
                                  select new
                                  {
                                      // Incremented once per group as it is projected, so
                                      // numbering follows the grouping order of the joined data.
                                      SNo = count++,
                                      StoreId = g.Key.Id,
                                      StoreName = g.Key.Name,
                                      HospitalId = g.Key.HospitalId,
                                      BranchId = g.Key.BranchId,
                                      NoOfGroup = g.Count()
                                  };
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return resolttList;
        }
        /// <summary>
        /// Returns one row per mapping of the given store, each with category details, store name,
        /// a running SNo and a count of groups under that category.
        /// </summary>
        public IEnumerable<Object> GetCategoryByStoreId(int StoreId)
        {
            List<StoreCategoryMappingDTO> StoreCategoryList = null;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            string EventType = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<GroupMASDTO> GroupMASList = null;
            IEnumerable<Object> resolttList = null;
            try
            {

                using (var auditEvent = AuditScope.Create("StoreCategoryMapping: List", () => StoreCategoryList))
                {

                    int count = 1;
                    EventType = auditEvent.EventType;
                    objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                    StoreCategoryList = new List<StoreCategoryMappingDTO>();
                    StoreCategoryList = objStoreCategoryMappingBL.List();

                    //newly included cache functionality
                    StoreCategoryList = cache.GetData<List<StoreCategoryMappingDTO>>("StoreCategoryMapping");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");

                    obj = new AppCache(redisCacheURL);
                    StoreCategoryList = StoreCategoryList == null ? AppCache.StoreCategoryMappingList : StoreCategoryList;
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;
                    // Same joins and IsDeleted filter as ListCustom, narrowed to StoreId; a store
                    // with no matching rows yields an empty sequence, not null.
                    resolttList = from scm in StoreCategoryList
                                  join sm in StoreMASList
                                    on scm.StoreId equals sm.Id
                                  join pm in ProductTypeMASList
                                    on scm.ItemCategoryId equals pm.Id
                                  where scm.IsDeleted && scm.StoreId == StoreId
                                  select new
                                  {
                                      // NoOfGroup scans the whole GroupMASList for each row:
                                      // category 7 with three groups whose ParentId is 7 gives 3.
                                      // A null GroupMASList surfaces only when the result is
                                      // enumerated, outside this method's catch.
                                      ItemCategoryId = pm.Id,
                                      ItemCategoryName = pm.Name,
                                      StoreId = sm.Id,
                                      StoreName = sm.Name,
                                      Code = pm.Code,
                                      Prefix = pm.Prefix,
                                      SNo = count++,
                                      IsActive = pm.IsActive,
                                      NoOfGroup = GroupMASList.Where(gm => gm.ParentId == pm.Id).Count()
                                  };
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
              return resolttList;
        }
        /// <summary>
        /// Deletes through the data manager, then resets the AppCache mapping list the same way as
        /// CreateCustom; the bool from the manager is passed back unchanged.
        /// </summary>
        public bool DeleteCustom(int id)
        {
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            bool result = false;
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: Delete", () => id))
                {
                    objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                    result = objStoreCategoryMappingBL.Delete(id);
                    obj = new AppCache(redisCacheURL);
                    AppCache.StoreCategoryMappingList = null;
                    List<StoreCategoryMappingDTO> li = AppCache.StoreCategoryMappingList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Validates, inserts, stores the returned id in the DTO's Id and returns it, without
        /// touching AppCache, so cached mapping lists are not reset by this path.
        /// </summary>
        public int Create(StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string id = null;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: Create", () => objStoreCategoryMapping))
                {
                    string m_msg = string.Empty;
                    if (StoreCategoryMappingRules.IsValid(objStoreCategoryMapping, out m_msg))
                    {
                        objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                        objStoreCategoryMapping.Id = objStoreCategoryMappingBL.Create(objStoreCategoryMapping);
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStoreCategoryMapping.Id;
        }
        /// <summary>
        /// Same validation and audit as UpdateCustom, but returns the manager's bool and leaves
        /// AppCache untouched.
        /// </summary>
        public bool Update(StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string success = null;
            bool result = false;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: Update", () => objStoreCategoryMapping))
                {
                    string m_msg = string.Empty;
                    if (StoreCategoryMappingRules.IsValid(objStoreCategoryMapping, out m_msg))
                    {
                        objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                        result = objStoreCategoryMappingBL.Update(objStoreCategoryMapping);
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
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
        /// The data manager is built before the try, so an exception from its constructor escapes
        /// unwrapped, unlike the failures of GetByID.
        /// </summary>
        public StoreCategoryMappingDTO GetById(int id)
        {
            StoreCategoryMappingDTO item = null;

            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: GetById", () => id))
                {
                    item = objStoreCategoryMappingBL.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return item;

        }

        /// <summary>
        /// Reads straight from the database through the data manager, bypassing both CacheService
        /// and AppCache.
        /// </summary>
        public List<StoreCategoryMappingDTO> List()
        {
            List<StoreCategoryMappingDTO> StoreCategoryMappingList = null;
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            string EventType = null;

            try
            {

                // The lambda captures the local list, which is still null when the scope opens and
                // holds the loaded list by the time the scope is disposed.
                using (var auditEvent = AuditScope.Create("StoreCategoryMapping: List", () => StoreCategoryMappingList))
                {
                    EventType = auditEvent.EventType;
                    objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                    StoreCategoryMappingList = new List<StoreCategoryMappingDTO>();
                    StoreCategoryMappingList = objStoreCategoryMappingBL.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreCategoryMappingList;
        }
        public bool Delete(int id)
        {
            StoreCategoryMappingDBMgr objStoreCategoryMappingBL = null;
            bool result = false;
            try
            {
                using (var audit = AuditScope.Create("StoreCategoryMapping: Delete", () => id))
                {
                    objStoreCategoryMappingBL = new StoreCategoryMappingDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
    }
}

/*
 * Reads and writes supplier-to-category mapping rows for the business layer. Each public method
 * opens an Audit.NET scope, builds a fresh SupplierCategoryMappingDBMgr and returns what it gives
 * back; Create and Update first pass the DTO through SupplierCategoryMappingRules.IsValid.
 * ListCustom and GetSupplierByMultipleCategory also join the mapping rows in memory with supplier
 * and product-type lists read from the static cache client. When the cache returns null they fall
 * back to the static lists on AppCache, and an AppCache is constructed before those lists are
 * read. Every method catches any exception and rethrows a plain Exception that keeps the message
 * and holds the original as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using CoreRules;
using PlatformDataAccess;
using System.Data;
using Audit.Core;
using static System.Formats.Asn1.AsnWriter;
using static System.Net.WebRequestMethods;
using GarvenorOnePlatform;



namespace PlatformBusiness.Business
{
    public class SupplierCategoryMappingBL : ISupplierCategoryMappingBL
    {
       /// <summary>
       /// Read from the data factory when each instance is created, and passed to both CacheService
       /// and AppCache.
       /// </summary>
       private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Static, so every instance reads through the client built by the most recent constructor
        /// call.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Also static; it is reassigned on each ListCustom or GetSupplierByMultipleCategory call,
        /// just before the AppCache static lists are used as a fallback.
        /// </summary>
        public static AppCache obj;
        
        public SupplierCategoryMappingBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Returns one row per supplier, built from mapping rows whose IsDeleted is true. Both
        /// joins are inner, so a mapping is kept only if its supplier is in the supplier list and
        /// its category is in the product-type list. Example: mappings (supplier 5, category 10)
        /// and (supplier 5, category 12), with both categories known, give one row with Count 2,
        /// ItemCategoryId {10, 12} and SupplierCategoryMappingId 1.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<SupplierCategoryMappingDTO> SupplierCategoryMappingList = null;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            IEnumerable<object> Result = null;
            string strEventType = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<SupplierMASDTO> SupplierMASList= null;

            try
            {
                // The target getter closes over the local, so the scope reads the list assigned
                // inside the block rather than the initial null.
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: List", () => SupplierCategoryMappingList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                    SupplierCategoryMappingList = new List<SupplierCategoryMappingDTO>();
                    SupplierCategoryMappingList = objSupplierCategoryMappingDBMgr.List();

                    // A null result from either cache read is replaced below by the matching
                    // AppCache list.
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");

                    // Constructing AppCache here comes before the reads of its static
                    // ProductTypeMASList and SupplierMASList.
                    obj = new AppCache(redisCacheURL);

                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;

                    int count = 1;

                    // The query is deferred: the joins, the grouping and count++ run when the
                    // caller enumerates Result. Any failure during that enumeration is therefore
                    // raised outside this try block. The counter numbers groups 1, 2, 3 in the
                    // order they are produced.
                    Result =( from scm in SupplierCategoryMappingList
                        join sm in SupplierMASList
                        on scm.SupplierId equals sm.Id
                        join pm in ProductTypeMASList
                        on scm.ItemCategoryId equals pm.Id
                        where scm.IsDeleted == true
                        group new { scm, pm } by new { sm.Id, sm.Name, sm.HospitalId, sm.BranchId } into g
                        select new
                        {
                            SupplierCategoryMappingId = count++,
                            g.Key.Id,
                            g.Key.Name,
                            Count = g.Count(),
                            ItemCategoryId = (from l in g
                                              select l.scm.ItemCategoryId
                             ),
                            g.Key.HospitalId,
                            g.Key.BranchId
                        });
                }
            }
            catch (Exception ex)
            {
                // Keeps the message and holds the original as InnerException, but callers always
                // receive the base Exception type; every method below wraps errors the same way.
                throw new Exception(ex.Message, ex);
            }

            return Result;
        }


        /// <summary>
        /// Passes the category id straight to the data layer; there is no cache join and no
        /// IsDeleted filter here.
        /// </summary>
        public List<SupplierCategoryMappingDTO> GetByCategoryId(int CategoryId)
        {
            List<SupplierCategoryMappingDTO> SupplierCategoryMappingList = null;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            string strEventType = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: List", () => SupplierCategoryMappingList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                    SupplierCategoryMappingList = new List<SupplierCategoryMappingDTO>();
                    SupplierCategoryMappingList = objSupplierCategoryMappingDBMgr.GetByCategoryId(CategoryId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierCategoryMappingList;
        }

        /// <summary>
        /// Takes a comma-separated id string such as "3,7". It returns distinct (SupplierId, Name,
        /// ItemCategoryId) rows for mappings whose IsDeleted is true and whose category is in that
        /// set. A supplier mapped to both 3 and 7 appears twice, once per category.
        /// </summary>
        public IEnumerable<object> GetSupplierByMultipleCategory(string CategoryIds)
        {
            List<SupplierCategoryMappingDTO> SupplierCategoryMappingList = null;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            List<SupplierMASDTO> SupplierMASList = null;
            string strEventType = null;
            IEnumerable<object> SupplierMASObjList = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: List", () => SupplierCategoryMappingList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                    SupplierCategoryMappingList = new List<SupplierCategoryMappingDTO>();
                    // All mapping rows are loaded before the id string is parsed, so a malformed
                    // string still costs a full read.
                    SupplierCategoryMappingList = objSupplierCategoryMappingDBMgr.List();

                    // int.Parse accepts surrounding spaces, as in "3, 7". An empty string, an
                    // empty item as in "3,,7" or a non-numeric item throws FormatException, and a
                    // null argument throws NullReferenceException; the catch below wraps both.
                    List<int> Categorys = CategoryIds.Split(',').Select(int.Parse).ToList();
                    SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");

                    obj = new AppCache(redisCacheURL);

                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;

                    // Distinct compares the anonymous objects by all three properties, so repeated
                    // mapping rows for the same supplier and category collapse to one. Like the
                    // ListCustom query, it runs only when enumerated.
                    SupplierMASObjList = (from scm in SupplierCategoryMappingList
                                          join sm in SupplierMASList
                                          on scm.SupplierId equals sm.Id
                                          where scm.IsDeleted == true && Categorys.Contains(scm.ItemCategoryId)
                                          select new { SupplierId = sm.Id, sm.Name, scm.ItemCategoryId }).Distinct();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierMASObjList;
        }

        /// <summary>
        /// Returns the id assigned by the data layer and also writes it into the passed DTO's Id.
        /// </summary>
        public int Create(SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {

            string strEventType = null;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: Create", () => objSupplierCategoryMapping))
                {
                    string validationMessage = string.Empty;
                    if (SupplierCategoryMappingRules.IsValid(objSupplierCategoryMapping, out validationMessage))
                    {
                        objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                        objSupplierCategoryMapping.Id = objSupplierCategoryMappingDBMgr.Create(objSupplierCategoryMapping);
                    }
                    else
                    {
                        // Thrown inside the try, so the catch wraps it once more: callers see the
                        // validation text as Message and this exception as InnerException.
                        throw new Exception(validationMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierCategoryMapping.Id;
        }

        /// <summary>
        /// Validated the same way as Create; the bool comes unchanged from the data layer.
        /// </summary>
        public bool Update(SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {

            string strEventType = null;
            bool bResult = false;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: Update", () => objSupplierCategoryMapping))
                {
                    string validationMessage = string.Empty;
                    if (SupplierCategoryMappingRules.IsValid(objSupplierCategoryMapping, out validationMessage))
                    {
                        objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                        bResult = objSupplierCategoryMappingDBMgr.Update(objSupplierCategoryMapping);
                    }
                    else
                    {
                        throw new Exception(validationMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return bResult;
        }

        public SupplierCategoryMappingDTO GetById(int id)
        {
            SupplierCategoryMappingDTO objSupplierCategoryMapping = null;
            // Built before the try, so an exception from this constructor reaches the caller
            // without being wrapped.
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();

            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: GetById", () => id))
                {
                    objSupplierCategoryMapping = objSupplierCategoryMappingDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierCategoryMapping;
        }

        /// <summary>
        /// Returns every mapping row exactly as the data layer gives it, with no IsDeleted filter.
        /// </summary>
        public List<SupplierCategoryMappingDTO> List()
        {
            List<SupplierCategoryMappingDTO> SupplierCategoryMappingList = null;
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            string strEventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: List", () => SupplierCategoryMappingList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                    SupplierCategoryMappingList = new List<SupplierCategoryMappingDTO>();
                    SupplierCategoryMappingList = objSupplierCategoryMappingDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierCategoryMappingList;
        }

        /// <summary>
        /// There is no validation; the id goes directly to the data layer, and its bool is
        /// returned.
        /// </summary>
        public bool Delete(int id)
        {
            SupplierCategoryMappingDBMgr objSupplierCategoryMappingDBMgr = null;
            bool bResult = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierCategoryMapping: Delete", () => id))
                {
                    objSupplierCategoryMappingDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierCategoryMappingDBMgr();
                    bResult = objSupplierCategoryMappingDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return bResult;
        }

       
    }

}

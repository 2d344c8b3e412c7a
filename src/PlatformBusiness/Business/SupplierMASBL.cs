/*
 * Business logic for supplier master records: it checks them against the core rules, finds
 * duplicate names, writes through a supplier data manager and builds read views from cached lists.
 * Reads try the keyed entries in a CacheService first. When an entry is missing they fall back to
 * the static lists exposed by AppCache. The custom create, update, delete and activate methods set
 * AppCache.SupplierMASList to null after writing and then read it back, so later lookups go
 * through that property again. Every public method runs inside an audit scope and rethrows any
 * failure as a new Exception that keeps the message and wraps the original.
 */
namespace PlatformBusiness.Business
{
    using CoreDomain;
    using GarvenorOnePlatform;
    using Newtonsoft.Json;
    using PlatformBaseLibrary;
    using PlatformDataAccess.DataAccessMgr;
    using System.Collections.Generic;

    using System;
    using System.Data;
    using System.Linq;
    using Audit.Core;

    /// <summary>
    /// Service that combines rule checks, cache lookups, audit scopes and database calls for
    /// supplier master data.
    /// </summary>
    public class SupplierMASBL : ISupplierMASBL
    {
        /// <summary>
        /// Static, so every instance shares one cache client; each constructor call replaces it,
        /// and the most recently built instance's connection wins.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static and reassigned with a new AppCache on most cache paths; the methods read the
        /// AppCache static lists rather than this field.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Read once per instance when it is built, and passed to both CacheService and AppCache so
        /// they share the same connection string.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public SupplierMASBL()
        {
            // Replacing the shared static cache here means a second instance built with another
            // connection string would redirect calls from instances built earlier.
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// create Custom 
        /// </summary>
        /// <param name="objSupplierMAS"></param>
        /// <returns></returns>
        public string CreateCustom(SupplierMASDTO objSupplierMAS)
        {
            // Returns "Already" when a matching name exists, otherwise the data manager's create
            // result converted to a string.
            string returnResult = null;
            SupplierMASDBMgr objDBMgr = null;
            List<SupplierMASDTO> supplierList = null;
            try
            {
                // The lambda gives the audit scope the DTO being created as its tracked target.
                using (AuditScope.Create("SupplierMAS: Create", () => objSupplierMAS))
                {
                    string messages = string.Empty;

                    // A rule failure throws inside the try, so the caller gets it wrapped by the
                    // catch below with the same message.
                    if (CoreRules.SupplierMASRules.IsValid(objSupplierMAS, out messages))
                    {
                        // May return null, for example when the key is absent, which triggers the
                        // AppCache fallback two lines down.
                        supplierList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                        obj = new AppCache(redisCacheURL);
                        supplierList = supplierList == null ? AppCache.SupplierMASList : supplierList;
                        // Compares lower-cased names within the same hospital and branch, counting
                        // only entries whose IsDeleted is true. Example: an entry "Acme" with
                        // IsDeleted true, hospital 1, branch 2, and a new "ACME" for hospital 1,
                        // branch 2 gives a count of 1. A null Name on either side throws a
                        // NullReferenceException, which the catch wraps.
                        var supplierNames = (from sm in supplierList
                                             where sm.Name.ToLower() == objSupplierMAS.Name.ToLower()
                                             && sm.IsDeleted
                                             && sm.HospitalId == objSupplierMAS.HospitalId
                                             && sm.BranchId == objSupplierMAS.BranchId
                                             select sm.Name);
                        int SupplierNameCount = Enumerable.Count(supplierNames);
                        // Any match returns "Already" with no database write.
                        if (SupplierNameCount > 0)
                        {
                            returnResult = "Already";
                        }
                        else
                        {
                            objDBMgr = new SupplierMASDBMgr();
                            // Convert.ToString turns the data manager's Create result into the
                            // string this method returns.
                            returnResult = Convert.ToString(objDBMgr.Create(objSupplierMAS));

                            obj = new AppCache(redisCacheURL);
                            // Setting the AppCache supplier list to null and reading it back at
                            // the next line means later fallbacks read a fresh value of that
                            // property instead of the list used before the insert.
                            AppCache.SupplierMASList = null;
                            supplierList = AppCache.SupplierMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(messages);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

            return returnResult;
        }

        /// <summary>
        /// Update Custom CA
        /// </summary>
        /// <param name="objSupplierMAS"></param>
        /// <returns></returns>
        public string UpdateCustom(SupplierMASDTO objSupplierMAS)
        {
            // Same flow as CreateCustom. The only difference is that the duplicate check skips the
            // record being updated.
            string returnResult = null;
            bool returnResult1 = false;
            SupplierMASDBMgr objDBMgr = null;
            List<SupplierMASDTO> supplierList = null;
            try
            {
                using (AuditScope.Create("SupplierMAS: Update", () => objSupplierMAS))
                {
                    string messages = string.Empty;

                    if (CoreRules.SupplierMASRules.IsValid(objSupplierMAS, out messages))
                    {
                        supplierList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                        obj = new AppCache(redisCacheURL);
                        supplierList = supplierList == null ? AppCache.SupplierMASList : supplierList;
                        // The Id inequality lets a supplier keep or change the case of its own
                        // name. Example: Id 5 renamed from "Acme" to "ACME" finds only itself, so
                        // it is filtered out and the update goes ahead.
                        var supplierNames = (from sm in supplierList
                                             where sm.Name.ToLower() == objSupplierMAS.Name.ToLower() &&
                                                   sm.Id != objSupplierMAS.Id &&
                                                   sm.IsDeleted &&
                                                   sm.HospitalId == objSupplierMAS.HospitalId &&
                                                  sm.BranchId == objSupplierMAS.BranchId
                                             select sm.Name);
                        int SupplierNameCount = Enumerable.Count(supplierNames);
                        if (SupplierNameCount > 0)
                        {
                            returnResult = "Already";
                        }
                        else
                        {
                            objDBMgr = new SupplierMASDBMgr();
                            // The data manager's Update result is converted to a string, so the
                            // caller sees its text form, not the Boolean.
                            returnResult = Convert.ToString(objDBMgr.Update(objSupplierMAS));

                            obj = new AppCache(redisCacheURL);
                            // Same reset-and-read of the AppCache supplier list as in
                            // CreateCustom, done only after a write.
                            AppCache.SupplierMASList = null;
                            supplierList = AppCache.SupplierMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(messages);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return returnResult;
        }


        /// <summary>
        /// Get By Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEnumerable<object> GetByIdCustom(int id)
        {
            // Builds one anonymous row for a supplier, joined to its supplier category so the
            // category name can be shown.
            List<SupplierMASDTO> SupplierMASList = null;
            SupplierMASDBMgr objDBMgr = null;
            List<OtherTermsMASDTO> SupplierCatList = null;
            List<PaymentTermsMASDTO> payList = null;
            List<DeliveryTermsMASDTO> deliveryList = null;
            List<SupplierCategoryMASDTO> supplierCatList = null;
            IEnumerable<object> getList = null;
            try
            {
                using (AuditScope.Create("SupplierMAS: GetById", () => id))
                {
                    // Each list is fetched by its own cache key and then falls back to its
                    // AppCache static list one at a time, so a miss on one key does not affect the
                    // others.
                    SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    SupplierCatList = cache.GetData<List<OtherTermsMASDTO>>("OtherTermsMAS");
                    payList = cache.GetData<List<PaymentTermsMASDTO>>("PaymentTermsMAS");
                    deliveryList = cache.GetData<List<DeliveryTermsMASDTO>>("DeliveryTermsMAS");
                    supplierCatList = cache.GetData<List<SupplierCategoryMASDTO>>("SupplierCategory");
                    obj = new AppCache(redisCacheURL);
                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                    SupplierCatList = SupplierCatList == null ? AppCache.OtherTermsMASList : SupplierCatList;
                    payList = payList == null ? AppCache.PaymentTermsMASList : payList;
                    deliveryList = deliveryList == null ? AppCache.DeliveryTermsMASList : deliveryList;
                    supplierCatList = supplierCatList == null ? AppCache.SupplierCategoryMASList : supplierCatList;

                    // An inner join drops any supplier whose SupplierCategory has no matching
                    // category Id. Such a supplier comes back as an empty sequence even when the
                    // Id exists.
                    getList = (from sp in SupplierMASList
                               join scm in supplierCatList on
                               sp.SupplierCategory equals scm.Id
                               where sp.IsActive && sp.IsDeleted && sp.Id == id
                               select new
                               {
                                   // Some output names differ from the DTO properties, for example
                                   // AccountNo becomes Account_No and PayTermsId becomes
                                   // Pay_Terms. Callers bind to the names written on the left.
                                   Id = sp.Id,
                                   Code = sp.Code,
                                   Name = sp.Name,
                                   Address = sp.Address,
                                   City = sp.City,
                                   State = sp.State,
                                   Pin = sp.Pin,
                                   ContactPerson = sp.ContactPerson,
                                   Country = sp.Country,
                                   Phone = sp.Phone,
                                   ContactDesignation = sp.ContactDesignation,
                                   CreditPeriod = sp.CreditPeriod,
                                   DateOfAssociation = sp.DateOfAssociation,
                                   Email = sp.Email,
                                   Web = sp.Web,
                                   CST = sp.CST,
                                   MSME = sp.MSME,
                                   TDS = sp.TDS,
                                   ExciseCode = sp.ExciseCode,
                                   VATNo = sp.VATNo,
                                   ServiceTaxNo = sp.ServiceTaxNo,
                                   BankName = sp.BankName,
                                   BankBranch = sp.BankBranch,
                                   BankAcNo = sp.BankAcNo,
                                   DrugLicence = sp.DrugLicence,
                                   Note = sp.Note,
                                   IncomeTaxNo = sp.IncomeTaxNo,
                                   ModifiedBy = sp.ModifiedBy,
                                   StreetName = sp.StreetName,
                                   Landmark = sp.Landmark,
                                   CreatedBy = sp.CreatedBy,
                                   CreatedAt = sp.CreatedAt,
                                   HospitalId = sp.HospitalId,
                                   BranchId = sp.BranchId,
                                   Account_No = sp.AccountNo,
                                   Village_Id = sp.Village,
                                   Pay_Terms = sp.PayTermsId,
                                   RTGSCODE = sp.RTGSCODE,
                                   SupplierCat = sp.SupplierCategory,
                                   IsActive = sp.IsActive,
                                   DiscountPer = sp.DiscountPer,
                                   GSTNO = sp.GSTNO,
                                   IFSC = sp.IFSC,
                                   ReBankAcNo =sp.ReBankAcNo,
                                   DeliveryTermsId =  sp.DeliveryTermsId == 0 ? (int?)null : sp.DeliveryTermsId,
                                   OtherTermsId = sp.OtherTermsId == 0.0 ? (double?)null : sp.OtherTermsId,
                                   SupplierCatName =scm.SupplierCatName
                                   
                               });
                }
            }
            catch (Exception e)
            {
                // The query is deferred and only runs when the caller enumerates the result, after
                // this scope and try have ended. Errors raised during enumeration are not wrapped
                // here.
                throw new Exception(e.Message, e);
            }
            return getList;
        }


        /// <summary>
        /// List Custom
        /// </summary>
        /// <returns></returns>
        public IEnumerable<object> ListCustom()
        {
            // Builds the summary rows for the supplier grid from the cached supplier list, with no
            // filter on state, hospital or branch.
            List<SupplierMASDTO> SupplierMASList = null;
            SupplierMASDBMgr objDBMgr = null;
            List<SupplierCategoryMASDTO> SupplierCatList = null;
            IEnumerable<object> getList = null;
            string returnResult = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierMAS: List", () => SupplierMASList))
                {
                    // The audit scope's event type is stored here but plays no part in the result.
                    returnResult = scope.EventType;
                    SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    SupplierCatList = cache.GetData<List<SupplierCategoryMASDTO>>("SupplierCategory");
                    obj = new AppCache(redisCacheURL);
                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                    SupplierCatList = SupplierCatList == null ? AppCache.SupplierCategoryMASList : SupplierCatList;
                    // The projection captures this counter and increments it. Sno starts at 1 and
                    // goes up by one for each row as the result is enumerated.
                    int count = 1;
                    // Deferred like GetByIdCustom. The rows are only built when the caller
                    // enumerates them, after the audit scope has been disposed.
                    getList = from List in SupplierMASList
                              select new
                              {
                                  Sno = count++,
                                  Name = List.Name,
                                  Code = List.Code,
                                  Id = List.Id,
                                  SupplierCatName = List.SupplierCatName,
                                  IsActive = List.IsActive,
                                  State = List.State,
                                  BranchId = List.BranchId,
                                  HospitalId = List.HospitalId,
                              };
                }


            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return getList;
        }

        /// <summary>
        /// Delete Custom CA
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteCustom(int id)
        {
            // Deletes through the data manager and then resets the AppCache supplier list, so the
            // deleted record is not served from the list held before the call.
            SupplierMASDBMgr objDBMgr = null;
            bool returnResult = false;
            try
            {
                using (AuditScope.Create("SupplierMAS: Delete", () => id))
                {
                    objDBMgr = new SupplierMASDBMgr();
                    // Delete is called before the cache reset. If it throws, the cache is left as
                    // it was and the catch wraps the error.
                    returnResult = objDBMgr.Delete(id);
                    obj = new AppCache(redisCacheURL);
                    AppCache.SupplierMASList = null;
                    var supplierList = AppCache.SupplierMASList;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return returnResult;
        }

        /// <summary>
        /// Sets a supplier's active status through the data manager and then resets the AppCache
        /// supplier list, in the same way as DeleteCustom.
        /// </summary>
        public bool Active(int id, bool Status)
        {
            SupplierMASDBMgr objDBMgr = null;

            bool returnResult = false;
            try
            {
                // The audit scope here is labelled with the delete event name.
                using (AuditScope.Create("SupplierMAS: Delete", () => id))
                {
                    objDBMgr = new SupplierMASDBMgr();
                    returnResult = objDBMgr.Active(id, Status);
                    obj = new AppCache(redisCacheURL);
                    AppCache.SupplierMASList = null;
                    var SupplierMASList = AppCache.SupplierMASList;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return returnResult;
        }


        /// <summary>
        /// Reads suppliers for one store straight from the database, skipping both caches.
        /// </summary>
        public List<SupplierMASDTO> GetSuppliersByStoreId(int StoreId)
        {
            List<SupplierMASDTO> SupplierMASList = null;
            // The data manager is built outside the try, so a failure in its constructor reaches
            // the caller without the wrapping used elsewhere.
            SupplierMASDBMgr objDBMgr = new SupplierMASDBMgr();

            try
            {
                using (AuditScope.Create("SupplierMAS: GetById", () => StoreId))
                {
                    SupplierMASList = objDBMgr.GetSuppliersByStoreId(StoreId);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return SupplierMASList;
        }

        /// <summary>
        /// Validates the supplier and inserts it without a duplicate-name check or a cache reset.
        /// It returns the new Id.
        /// </summary>
        public int Create(SupplierMASDTO objSupplierMAS)
        {
            string returnResult = null;
            SupplierMASDBMgr objDBMgr = null;
            try
            {
                using (AuditScope.Create("SupplierMAS: Create", () => objSupplierMAS))
                {
                    string messages = string.Empty;

                    if (CoreRules.SupplierMASRules.IsValid(objSupplierMAS, out messages))
                    {
                        objDBMgr = new SupplierMASDBMgr();
                        // The Id returned by the data manager is written back onto the caller's
                        // DTO, so the caller's object also holds the new key.
                        objSupplierMAS.Id = objDBMgr.Create(objSupplierMAS);
                    }
                    else
                    {
                        throw new Exception(messages);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

            // If validation throws, control never gets here, so the returned Id is always one set
            // by the insert above.
            return objSupplierMAS.Id;
        }

        /// <summary>
        /// Validates and updates without a duplicate check or a cache reset. It returns the data
        /// manager's Boolean result.
        /// </summary>
        public bool Update(SupplierMASDTO objSupplierMAS)
        {
            string returnResult = null;
            bool returnResult1 = false;
            SupplierMASDBMgr objDBMgr = null;
            try
            {
                using (AuditScope.Create("SupplierMAS: Update", () => objSupplierMAS))
                {
                    string messages = string.Empty;

                    if (CoreRules.SupplierMASRules.IsValid(objSupplierMAS, out messages))
                    {
                        objDBMgr = new SupplierMASDBMgr();
                        // Runs only when the rules pass; a rule failure throws before the data
                        // manager is created.
                        returnResult1 = objDBMgr.Update(objSupplierMAS);
                    }
                    else
                    {
                        throw new Exception(messages);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return returnResult1;
        }

        /// <summary>
        /// Loads a single supplier DTO from the database by Id. The supplier caches are not used.
        /// </summary>
        public SupplierMASDTO GetById(int id)
        {
            SupplierMASDTO SupplierMASList = null;
            // As in GetSuppliersByStoreId, this data manager is built outside the try.
            SupplierMASDBMgr objDBMgr = new SupplierMASDBMgr();
            try
            {
                using (AuditScope.Create("SupplierMAS: GetById", () => id))
                {
                    SupplierMASList = objDBMgr.GetByID(id);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return SupplierMASList;
        }

        /// <summary>
        /// Returns the full supplier list straight from the data manager, skipping the caches.
        /// </summary>
        public List<SupplierMASDTO> List()
        {
            List<SupplierMASDTO> SupplierMASList = null;
            SupplierMASDBMgr objDBMgr = null;
            string returnResult = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierMAS: List", () => SupplierMASList))
                {
                    returnResult = scope.EventType;
                    objDBMgr = new SupplierMASDBMgr();
                    // The empty list created here is replaced at once by the data manager's
                    // result, so a null from List() is returned as null.
                    SupplierMASList = new List<SupplierMASDTO>();
                    SupplierMASList = objDBMgr.List();
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return SupplierMASList;
        }

        public bool Delete(int id)
        {
            SupplierMASDBMgr objDBMgr = null;
            bool returnResult = false;
            try
            {
                using (AuditScope.Create("SupplierMAS: Delete", () => id))
                {
                    objDBMgr = new SupplierMASDBMgr();
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            return returnResult;
        }
    }
}

/*
 * Business layer for delivery terms. It works like the delivery-mode class: an audit scope around
 * each call, rule validation on writes and DeliveryTermsMASDBMgr for storage. The custom methods
 * read the cache key "DeliveryTermsMAS", fall back to AppCache's static list on null, and reset
 * AppCache's list after a successful write. Deleting or changing the active state of a delivery
 * term is blocked while matching supplier records in the "SupplierMAS" cache refer to it. Every
 * failure is rethrown as a plain Exception that keeps the original message and holds the original
 * as its inner exception.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataAccess.DataAccessMgr;

using GarvenorOnePlatform;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// This is DeliveryTermsMASBL Class.
    /// </summary>
    public class DeliveryTermsMASBL : IDeliveryTermsMASBL
    {
        /// <summary>
        /// Static and shared across instances. Each constructor replaces it, so all instances use
        /// the client built by the latest constructor.
        /// </summary>
        public static CacheService cache;

        private string redisCacheURL = DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Receives a fresh AppCache, built from this instance's connection string, before each
        /// fallback read or list reset.
        /// </summary>
        public static AppCache obj;
        #region CustomMethods


        public DeliveryTermsMASBL()
        {
             
             // Runs on every construction and swaps the shared client for all instances, including
             // any already in use.
             cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
        /// <summary>
        ///  DeliveryTermsMAS Create Method to save DeliveryTermsMAS  -
        /// </summary>
        /// <value>Auto implements attribute</value>
        /// 
        public string CreateCustom(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            string returnString = null;
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            List<DeliveryTermsMASDTO> DeliveryTermsMASList;
            string duplicate = null;
            try
            {
                // The DTO is handed over as a lambda, so the audit scope reads it when it needs it
                // rather than taking a fixed value at this point.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Create", () => objDeliveryTermsMAS))
                {
                    string errors = string.Empty;
                    // A rules failure throws from the else branch with the error text. The outer
                    // catch then wraps it again with the same message.
                    if (CoreRules.DeliveryTermsMASRules.IsValid(objDeliveryTermsMAS, out errors))
                    {
                        // The cache is tried first, and AppCache's static list is used only when
                        // that read returns null.
                        DeliveryTermsMASList = cache.GetData<List<DeliveryTermsMASDTO>>("DeliveryTermsMAS");
                        obj = new AppCache(redisCacheURL);
                        DeliveryTermsMASList = DeliveryTermsMASList == null ? AppCache.DeliveryTermsMASList : DeliveryTermsMASList;
                        /*Duplicate Check*/
                        var duplicateCheck = DeliveryTermsMASList.Where(dt => dt.DeliTermsDesc.ToLower() == objDeliveryTermsMAS.DeliTermsDesc.ToLower() && dt.IsDeleted == true && dt.HospitalId == objDeliveryTermsMAS.HospitalId && dt.BranchId == objDeliveryTermsMAS.BranchId).Select(dt => dt.Id).Count();

                        // The check compares DeliTermsDesc case-insensitively within the same
                        // HospitalId and BranchId, among entries whose IsDeleted is true. For
                        // example, "FOB" against a cached "fob" at the same hospital and branch
                        // counts 1 and gives "Already" without a database call. A null description
                        // throws inside the query.
                        if (duplicateCheck > 0)
                        {
                            duplicate = "Already";
                        }
                        else
                        {
                            objDeliveryTermsMASDBMgr = new DeliveryTermsMASDBMgr();
                            // Returns the data manager's Create result as text. Only the literal
                            // "Already" marks a blocked save.
                            duplicate = Convert.ToString(objDeliveryTermsMASDBMgr.Create(objDeliveryTermsMAS));

                            obj = new AppCache(redisCacheURL);
                            // Nulls AppCache's static list after the write and then reads the
                            // property once. Any work its getter does for a null list happens here
                            // instead of at the next lookup.
                            AppCache.DeliveryTermsMASList = null;
                            List<DeliveryTermsMASDTO> temp = AppCache.DeliveryTermsMASList;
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

            return duplicate;
        }

        /// <summary>
        ///  DeliveryTermsMAS editUpdate Method to edit DeliveryTermsMAS  -
        /// </summary>
        /// <param name="DeliveryTermsMASDTO"></param>
        /// <returns>This Returns string value</returns>
        public string UpdateCustom(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            string returnString = null;
            bool duplicatee = false;
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            string duplicate = null;
            List<DeliveryTermsMASDTO> DeliveryTermsMASList = new List<DeliveryTermsMASDTO>();

            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Update", () => objDeliveryTermsMAS))
                {
                    string errors = string.Empty;
                    if (CoreRules.DeliveryTermsMASRules.IsValid(objDeliveryTermsMAS, out errors))
                    {
                        DeliveryTermsMASList = cache.GetData<List<DeliveryTermsMASDTO>>("DeliveryTermsMAS");
                        obj = new AppCache(redisCacheURL);
                        DeliveryTermsMASList = DeliveryTermsMASList == null ? AppCache.DeliveryTermsMASList : DeliveryTermsMASList;
                        /*Duplicate Check*/
                        var duplicateCheck = DeliveryTermsMASList.Where(dt => dt.DeliTermsDesc.ToLower() == objDeliveryTermsMAS.DeliTermsDesc.ToLower() && dt.Id != objDeliveryTermsMAS.Id && dt.IsDeleted == true && dt.HospitalId == objDeliveryTermsMAS.HospitalId && dt.BranchId == objDeliveryTermsMAS.BranchId).Select(dt => dt.Id).Count();

                        // Same rule as on create, but the entry carrying the record's own Id is
                        // skipped. Saving an unchanged description therefore never matches itself.
                        if (duplicateCheck > 0)
                        {
                            duplicate = "Already";
                        }
                        else
                        {
                            objDeliveryTermsMASDBMgr = new DeliveryTermsMASDBMgr();
                            // Update returns a bool, so a save that passes the check gives "True"
                            // or "False" as text.
                            duplicate = Convert.ToString(objDeliveryTermsMASDBMgr.Update(objDeliveryTermsMAS));

                            obj = new AppCache(redisCacheURL);
                            AppCache.DeliveryTermsMASList = null;
                            List<DeliveryTermsMASDTO> temp = AppCache.DeliveryTermsMASList;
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
            return duplicate;
        }

        /// <summary>
        ///  DeliveryTermsMAS getByID Method to get DeliveryTermsMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns DeliveryTermsMASBusinessEntity</returns>
        public DeliveryTermsMASDTO GetByIdCustom(int id)
        {
            // Despite its name, this path reads straight from the data manager and uses no cache.
            // The manager is created before the try, so its constructor's exceptions are not
            // wrapped.
            DeliveryTermsMASDTO DeliveryTermsMASBusinessEntity = null;
            DeliveryTermsMASDBMgr DeliveryTermsMASDBMgrObj = new DeliveryTermsMASDBMgr();
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: GetById", () => id))
                {
                    DeliveryTermsMASBusinessEntity = DeliveryTermsMASDBMgrObj.GetByID(id);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryTermsMASBusinessEntity;
        }


        /// <summary>
        ///  DeliveryTermsMAS list Method to List DeliveryTermsMAS  -
        /// </summary>
        /// <returns>This Returns List</returns>
        public List<DeliveryTermsMASDTO> ListCustom()
        {
            List<DeliveryTermsMASDTO> DeliveryTermsMASList = null;
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            string message = null;
            try
            {
                // The lambda captures the local variable, so the audit target seen after the
                // assignment below is the loaded list rather than null.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: List", () => DeliveryTermsMASList))
                {
                    message = auditScope.EventType;


                    // Comes from the cache or AppCache only. List, in contrast, always asks
                    // DeliveryTermsMASDBMgr.
                    DeliveryTermsMASList = cache.GetData<List<DeliveryTermsMASDTO>>("DeliveryTermsMAS");
                    obj = new AppCache(redisCacheURL);
                    DeliveryTermsMASList = DeliveryTermsMASList == null ? AppCache.DeliveryTermsMASList : DeliveryTermsMASList;

                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryTermsMASList;
        }


        /// <summary>
        ///  DeliveryTermsMAS delete Method to delete DeliveryTermsMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns string value</returns>
        public string DeleteCustom(int id)
        {
            DeliveryTermsMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            List<SupplierMASDTO> SupplierList;
            string dependent = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Delete", () => id))
                {
                    // Supplier records come from the cache key "SupplierMAS", falling back to
                    // AppCache's supplier list when that read returns null.
                    SupplierList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    SupplierList = SupplierList == null ? AppCache.SupplierMASList : SupplierList;

                    // Counts suppliers whose DeliveryTermsId equals id and whose IsActive and
                    // IsDeleted flags are both true. A single match is enough to block the delete.
                    var dependents = SupplierList.Where(sp => sp.DeliveryTermsId == id && sp.IsActive == true && sp.IsDeleted == true).Select(sp => sp.Id).Count();
                    if (dependents > 0)
                    {
                        // A blocked delete returns this text instead of a bool, so callers can
                        // name the screen that still holds references.
                        dependent = "Supplier Master";
                    }
                    else
                    {
                        oDataAccessManager = new DeliveryTermsMASDBMgr();
                        // With no dependents, the bool from Delete is returned as "True" or
                        // "False".
                        dependent = Convert.ToString(oDataAccessManager.Delete(id));

                        // Resets AppCache's terms list only when the delete actually ran; a
                        // blocked delete leaves it alone.
                        obj = new AppCache(redisCacheURL);
                        AppCache.DeliveryTermsMASList = null;
                        List<DeliveryTermsMASDTO> temp = AppCache.DeliveryTermsMASList;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return dependent;
        }


        /// <summary>
        ///  DeliveryTermsMAS Active Method to set the status of DeliveryTermsMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns string value</returns>
        public string Active(int id, bool Status)
        {
            DeliveryTermsMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            List<SupplierMASDTO> SupplierList;
            string dependent = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Delete", () => id))
                {
                    // Uses the same supplier lookup as DeleteCustom, so the same dependency rule
                    // applies to status changes.
                    SupplierList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    SupplierList = SupplierList == null ? AppCache.SupplierMASList : SupplierList;

                    // The dependency check ignores Status. With any matching supplier, setting a
                    // term active is blocked just as setting it inactive is.
                    var dependents = SupplierList.Where(sp => sp.DeliveryTermsId == id && sp.IsActive == true && sp.IsDeleted == true).Select(sp => sp.Id).Count();
                    if (dependents > 0)
                    {
                        dependent = "Supplier Master";
                    }
                    else
                    {
                        oDataAccessManager = new DeliveryTermsMASDBMgr();
                        // Passes Status to the data manager and returns its bool as text. The list
                        // reset that follows runs only on this branch.
                        dependent = Convert.ToString(oDataAccessManager.Active(id, Status));

                        obj = new AppCache(redisCacheURL);
                        AppCache.DeliveryTermsMASList = null;
                        List<DeliveryTermsMASDTO> temp = AppCache.DeliveryTermsMASList;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return dependent;
        }


        #endregion CustomMethods
        #region DefaultMethods

        /// <summary>
        ///  DeliveryTermsMAS Create Method to save DeliveryTermsMAS  -
        /// </summary>
        /// <value>Auto implements attribute</value>
        /// 
        public int Create(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Create", () => objDeliveryTermsMAS))
                {
                    string errors = string.Empty;

                    if (CoreRules.DeliveryTermsMASRules.IsValid(objDeliveryTermsMAS, out errors))
                    {
                        objDeliveryTermsMASDBMgr = new DeliveryTermsMASDBMgr();
                        // This path has no duplicate check and no AppCache reset. The data
                        // manager's new key is stored in the DTO's Id and returned.
                        objDeliveryTermsMAS.Id = objDeliveryTermsMASDBMgr.Create(objDeliveryTermsMAS);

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

            return objDeliveryTermsMAS.Id;
        }

        /// <summary>
        ///  DeliveryTermsMAS editUpdate Method to edit DeliveryTermsMAS  -
        /// </summary>
        /// <param name="DeliveryTermsMASDTO"></param>
        /// <returns>This Returns boolean value</returns>
        public bool Update(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            bool returnString = false;
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Update", () => objDeliveryTermsMAS))
                {
                    #region BusinessRule
                    string errors = string.Empty;
                    
                    if (CoreRules.DeliveryTermsMASRules.IsValid(objDeliveryTermsMAS, out errors))
                    {

                        objDeliveryTermsMASDBMgr = new DeliveryTermsMASDBMgr();
                        // Returns the data manager's bool directly. This path skips the duplicate
                        // check and the cache reset that UpdateCustom performs.
                        returnString = objDeliveryTermsMASDBMgr.Update(objDeliveryTermsMAS);
                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                    #endregion BusinessRule
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnString;
        }

        /// <summary>
        ///  DeliveryTermsMAS getByID Method to get DeliveryTermsMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns DeliveryTermsMASBusinessEntity</returns>
        public DeliveryTermsMASDTO GetById(int id)
        {
            DeliveryTermsMASDTO DeliveryTermsMASBusinessEntity = null;
            // Built before the try, so a failure in this constructor reaches the caller without
            // the usual wrapping.
            DeliveryTermsMASDBMgr DeliveryTermsMASDBMgrObj = new DeliveryTermsMASDBMgr();
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: GetById", () => id))
                {
                    // Reads from the data manager every time, with no cache lookup.
                    DeliveryTermsMASBusinessEntity = DeliveryTermsMASDBMgrObj.GetByID(id);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryTermsMASBusinessEntity;
        }

        /// <summary>
        ///  DeliveryTermsMAS list Method to List DeliveryTermsMAS  -
        /// </summary>
        /// <returns>This Returns List</returns>
        public List<DeliveryTermsMASDTO> List()
        {
            List<DeliveryTermsMASDTO> DeliveryTermsMASList = null;
            DeliveryTermsMASDBMgr objDeliveryTermsMASDBMgr = null;
            string message = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: List", () => DeliveryTermsMASList))
                {
                    message = auditScope.EventType;
                    objDeliveryTermsMASDBMgr = new DeliveryTermsMASDBMgr();
                    DeliveryTermsMASList = new List<DeliveryTermsMASDTO>();
                    // Always reads the full list from the data manager, unlike ListCustom, which
                    // serves cached data when available.
                    DeliveryTermsMASList = objDeliveryTermsMASDBMgr.List();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryTermsMASList;
        }

        /// <summary>
        ///  DeliveryTermsMAS delete Method to delete DeliveryTermsMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns boolean value</returns>
        public bool Delete(int id)
        {
            DeliveryTermsMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryTermsMAS: Delete", () => id))
                {
                    oDataAccessManager = new DeliveryTermsMASDBMgr();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnBoolean;
        }


        #endregion DefaultMethods
    }
}

/*
 * Business operations for payment-terms records. Each call opens an Audit.Core scope, validates
 * writes through PaymentTermsMASRules and passes storage to PaymentTermsMASDBMgr. CreateCustom and
 * UpdateCustom run no name check, and after the write they set AppCache.PaymentTermsMASList to
 * null. DeleteCustom and Active first look for suppliers that use the terms, reading the
 * "SupplierMAS" cache entry or AppCache.SupplierMASList when that read is null. They return
 * "Supplier Master" when the request is blocked. Every caught exception is rethrown wrapped in a
 * new Exception.
 */
using CoreDomain;
using CoreRules;
using Audit.Core;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Linq;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Same shape as the pack-size class, but its blocking checks look at suppliers through
    /// PayTermsId.
    /// </summary>
    public class PaymentTermsMASBL : IPaymentTermsMASBL
    {
        /// <summary>
        /// Static and replaced by every constructor call, so all instances read through the most
        /// recently built CacheService.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Assigned before each use of AppCache static lists; the methods themselves never read
        /// this instance.
        /// </summary>
        public static AppCache? obj;
        /// <summary>
        /// Built from the platform's cache connection string when the instance is created, and used
        /// for both CacheService and AppCache.
        /// </summary>
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public PaymentTermsMASBL()
        {
            // Swaps the shared cache for every existing instance too.
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
        
        /// <summary>
        /// Validates, inserts, stores the new id on the DTO and resets the cached payment-terms
        /// list; invalid input throws the rules message, wrapped by the catch.
        /// </summary>
        public int CreateCustom(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            string strmessage = null;
            PaymentTermsMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Create", () => objPaymentTermsMAS))
                {
                    string message = string.Empty;
                    if (PaymentTermsMASRules.IsValid(objPaymentTermsMAS, out message))
                    {
                        mgr = new PaymentTermsMASDBMgr();
                         objPaymentTermsMAS.Id = mgr.Create(objPaymentTermsMAS);
                        obj = new AppCache(redisCacheURL);
                        // Reset happens only after mgr.Create returns, so a failed insert leaves
                        // the cached list untouched.
                        AppCache.PaymentTermsMASList = null;
                        List<PaymentTermsMASDTO>? listmngr = AppCache.PaymentTermsMASList;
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
            // Returns the id written onto the DTO by the insert.
            return objPaymentTermsMAS.Id;
        }
        /// <summary>
        /// Validates and updates with no duplicate check, then resets the cached list whatever
        /// boolean the update returned.
        /// </summary>
        public bool UpdateCustom(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            string strmessage = null;
            bool success = false;
            PaymentTermsMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Update", () => objPaymentTermsMAS))
                {
                    string message = string.Empty;
                    if (PaymentTermsMASRules.IsValid(objPaymentTermsMAS, out message))
                    {
                        mgr = new PaymentTermsMASDBMgr();
                        success = mgr.Update(objPaymentTermsMAS);
                        obj = new AppCache(redisCacheURL);
                        AppCache.PaymentTermsMASList = null;
                        List<PaymentTermsMASDTO>? listmngr = AppCache.PaymentTermsMASList;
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
            return success;
        }
        /// <summary>
        /// Reads straight from the data manager and does not use the "PaymentTermsMAS" cache entry.
        /// </summary>
        public PaymentTermsMASDTO GetByIdCustom(int id)
        {
            PaymentTermsMASDTO result = null;
            PaymentTermsMASDBMgr mgr = new PaymentTermsMASDBMgr();

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: GetById", () => id))
                {
                    result = mgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Uses the "PaymentTermsMAS" cache entry when present and AppCache.PaymentTermsMASList
        /// only when the cache read is null.
        /// </summary>
        public List<PaymentTermsMASDTO> ListCustom()
        {
            List<PaymentTermsMASDTO> PaymentTermsMASList = null;
            PaymentTermsMASDBMgr mgr = null;
            string category = null;

            try
            {
                using (var scope = AuditScope.Create("PaymentTermsMAS: List", () => PaymentTermsMASList))
                {
                    category = scope.EventType;

                    // The stored value must deserialize as List<PaymentTermsMASDTO>; a missing key
                    // yields null and triggers the fallback below.
                    PaymentTermsMASList = cache.GetData<List<PaymentTermsMASDTO>>("PaymentTermsMAS");
                    obj = new AppCache(redisCacheURL);
                    PaymentTermsMASList = PaymentTermsMASList == null? AppCache.PaymentTermsMASList : PaymentTermsMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return PaymentTermsMASList;
        }

        /// <summary>
        /// Returns "Supplier Master" when a cached supplier still uses these terms, otherwise the
        /// data manager's delete result as text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            PaymentTermsMASDBMgr mgr = null;
            bool success = false;
            List<SupplierMASDTO>? listmngr = null;
            string result = null;
            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Delete", () => id))
                {
                    listmngr = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    listmngr = listmngr == null ? AppCache.SupplierMASList : listmngr;
                    // A supplier blocks the delete only when PayTermsId equals id and both
                    // IsActive and IsDeleted are true; e.g. one such supplier gives businessCheck
                    // 1.
                    var businessCheck = listmngr.Where(IM => IM.PayTermsId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                    if (businessCheck > 0)
                    {
                        result = "Supplier Master";
                    }
                    else
                    {
                        mgr = new PaymentTermsMASDBMgr();
                        // Reached only when no supplier matched, and the cache reset follows the
                        // delete.
                        result = Convert.ToString(mgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.PaymentTermsMASList = null;
                        List<PaymentTermsMASDTO>? listmngr1 = AppCache.PaymentTermsMASList;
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
        /// Guards status changes with a looser supplier check than DeleteCustom, and records under
        /// the "PaymentTermsMAS: Delete" audit event name.
        /// </summary>
        public string Active(int id, Boolean Status)
        {
            PaymentTermsMASDBMgr mgr = null;
            bool success = false;
            List<SupplierMASDTO>? listmngr = null;
            string result = null;
            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Delete", () => id))
                {
                    listmngr = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    listmngr = listmngr == null ? AppCache.SupplierMASList : listmngr;
                    // IsDeleted is not tested here, so any supplier with these PayTermsId and
                    // IsActive true blocks the change; e.g. one with IsDeleted false still counts.
                    var businessCheck = listmngr.Where(IM => IM.PayTermsId == id && IM.IsActive == true).Select(IM => IM.Id).Count();
                    if (businessCheck > 0)
                    {
                        result = "Supplier Master";
                    }
                    else
                    {
                        mgr = new PaymentTermsMASDBMgr();
                        // Status goes unchanged to the data manager, whose result becomes the
                        // returned text.
                        result = Convert.ToString(mgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.PaymentTermsMASList = null;
                        List<PaymentTermsMASDTO>? listmngr1 = AppCache.PaymentTermsMASList;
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
        /// Unlike CreateCustom, it leaves AppCache.PaymentTermsMASList as it is after inserting.
        /// </summary>
        public int Create(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            string strmessage = null;
            PaymentTermsMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Create", () => objPaymentTermsMAS))
                {
                    string message = string.Empty;
                    if (PaymentTermsMASRules.IsValid(objPaymentTermsMAS, out message))
                    {
                        mgr = new PaymentTermsMASDBMgr();
                         objPaymentTermsMAS.Id = mgr.Create(objPaymentTermsMAS);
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
            return objPaymentTermsMAS.Id;
        }

        /// <summary>
        /// Returns mgr.Update's result without touching any cache.
        /// </summary>
        public bool Update(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            string strmessage = null;
            bool success = false;
            PaymentTermsMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Update", () => objPaymentTermsMAS))
                {
                    string message = string.Empty;
                    if (PaymentTermsMASRules.IsValid(objPaymentTermsMAS, out message))
                    {
                        mgr = new PaymentTermsMASDBMgr();
                         success = mgr.Update(objPaymentTermsMAS);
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
            return success;
        }

        /// <summary>
        /// Same database read as GetByIdCustom under the same audit event name.
        /// </summary>
        public PaymentTermsMASDTO GetById(int id)
        {
            PaymentTermsMASDTO result = null;
            PaymentTermsMASDBMgr mgr = new PaymentTermsMASDBMgr();

            try
            {
                using (AuditScope.Create("PaymentTermsMAS: GetById", () => id))
                {
                    result = mgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Always reads from the data manager, bypassing both CacheService and AppCache.
        /// </summary>
        public List<PaymentTermsMASDTO> List()
        {
            List<PaymentTermsMASDTO> PaymentTermsMASList = null;
            PaymentTermsMASDBMgr mgr = null;
            string category = null;

            try
            {
                using (var scope = AuditScope.Create("PaymentTermsMAS: List", () => PaymentTermsMASList))
                {
                    category = scope.EventType;
                    mgr = new PaymentTermsMASDBMgr();
                    PaymentTermsMASList = new List<PaymentTermsMASDTO>();
                    // The audit target lambda reads this variable, so the scope sees the list
                    // returned here.
                    PaymentTermsMASList = mgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return PaymentTermsMASList;
        }

        public bool Delete(int id)
        {
            PaymentTermsMASDBMgr mgr = null;
            bool success = false;
            try
            {
                using (AuditScope.Create("PaymentTermsMAS: Delete", () => id))
                {
                    mgr = new PaymentTermsMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception that keeps the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            return success;
        }
    }
}

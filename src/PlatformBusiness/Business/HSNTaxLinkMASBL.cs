/*
 * Creates, updates, reads, lists and deletes HSN tax link records through HSNTaxLinkMASDBMgr, each
 * inside an Audit.Core scope. Any failure is rethrown as a new Exception with the same message and
 * the original as InnerException. The methods come in two parallel sets. The Custom ones also work
 * with the shared AppCache list, clearing it after a successful write and preferring the cache
 * service copy when listing; the plain ones go to the database only. Create and Update first run
 * HSNTaxLinkMASRules.IsValid and write nothing when it fails.
 */
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class HSNTaxLinkMASBL : IHSNTaxLinkMASBL
    {
        /// <summary>
        /// Static, so every instance shares one CacheService. Each new HSNTaxLinkMASBL replaces it,
        /// and ListCustom uses whichever instance was built last.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Static AppCache, reassigned with a fresh instance by every Custom method before that
        /// method reads or clears the static AppCache lists.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Connection string from DataFactory, read once per instance and passed both to the
        /// CacheService and to every AppCache created in this class.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();

        /// <summary>
        /// Overwrites the static cache for all instances, including ones other callers are already
        /// using.
        /// </summary>
        public HSNTaxLinkMASBL()
        {
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }

        /// <summary>
        /// Validates, inserts, then clears the static AppCache.HSNTaxLinkMASList. It returns the Id
        /// from the data manager's Create, which is also written onto the passed DTO.
        /// </summary>
        public int CreateCustom(CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {
            string methodFlag = null;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Create", () => objHSNTaxLinkMAS))
                {

                    string outMessage = string.Empty;
                    // On failure the rules' message becomes the exception message; the catch below
                    // wraps it again, so callers see outMessage both as Message and in
                    // InnerException.
                    if (CoreRules.HSNTaxLinkMASRules.IsValid(objHSNTaxLinkMAS, out outMessage))
                    {
                        objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                        objHSNTaxLinkMAS.Id = objHSNTaxLinkMASDBMgr.Create(objHSNTaxLinkMAS);
                        // The shared list is reset only after Create returns, so an insert that
                        // throws leaves AppCache.HSNTaxLinkMASList as it was.
                        obj = new AppCache(redisCacheURL);
                        AppCache.HSNTaxLinkMASList = null;
                        var List = AppCache.HSNTaxLinkMASList;
                    }
                    else
                    {
                        throw new System.Exception(outMessage);
                    }


                }
            }
            catch (System.Exception FactoryBLBLL)
            {
                // Wraps every failure, including the validation exception thrown above, keeping
                // the original message and carrying the original exception as InnerException.
                throw new System.Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return objHSNTaxLinkMAS.Id;
        }
        /// <summary>
        /// Same flow as CreateCustom but returns the data manager's Update result. The shared list
        /// is reset whenever validation passes and Update returns without throwing, even if it
        /// returns false.
        /// </summary>
        public bool UpdateCustom(CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {

            string methodName = null;
            bool result = false;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Update", () => objHSNTaxLinkMAS))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.HSNTaxLinkMASRules.IsValid(objHSNTaxLinkMAS, out outMessage))
                    {
                        objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                        result = objHSNTaxLinkMASDBMgr.Update(objHSNTaxLinkMAS);
                        obj = new AppCache(redisCacheURL);
                        AppCache.HSNTaxLinkMASList = null;
                        var List = AppCache.HSNTaxLinkMASList;
                    }
                    else
                    {
                        throw new System.Exception(outMessage);
                    }

                }
            }
            catch (System.Exception FactoryBLBLL)
            {
                throw new System.Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return result;
        }

        /// <summary>
        /// Reads straight from the database through GetByID and never consults the cache service or
        /// AppCache; it behaves the same as GetById.
        /// </summary>
        public CoreDomain.HSNTaxLinkMASDTO GetByIdCustom(int id)
        {
            CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS = null;

            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: GetById", () => id))
                {
                    objHSNTaxLinkMAS = objHSNTaxLinkMASDBMgr.GetByID(id);
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return objHSNTaxLinkMAS;
        }

        /// <summary>
        /// Returns the list stored under the cache key "HSNTaxLinkMAS". Only when that read yields
        /// null does it fall back to the static AppCache.HSNTaxLinkMASList.
        /// </summary>
        public List<CoreDomain.HSNTaxLinkMASDTO> ListCustom()
        {
            List<CoreDomain.HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            string methodName = null;
            try
            {
                // The audit target lambda reads the local variable each time it is invoked, so it
                // yields null before the list is loaded and the loaded list afterwards.
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: List", () => HSNTaxLinkMASList))
                {

                    methodName = auditScope.EventType;
                    // Uses the static cache field, so the lookup goes through the CacheService of
                    // the most recently constructed instance.
                    HSNTaxLinkMASList = cache.GetData<List<CoreDomain.HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    obj = new AppCache(redisCacheURL);
                    // Example: a cache hit returns that list unchanged, while a miss returns null
                    // from GetData and the AppCache list is returned instead.
                    HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return HSNTaxLinkMASList;

        }
        /// <summary>
        /// Deletes with no rules check, then clears AppCache.HSNTaxLinkMASList once Delete has
        /// returned. It returns the data manager's result unchanged.
        /// </summary>
        public bool DeleteCustom(int id)
        {
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            bool result = false;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Delete", () => id))
                {
                    objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                    result = objHSNTaxLinkMASDBMgr.Delete(id);
                    obj = new AppCache(redisCacheURL);
                    AppCache.HSNTaxLinkMASList = null;
                    var HSNTaxLinkMASList = AppCache.HSNTaxLinkMASList;
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return result;
        }

        /// <summary>
        /// Database-only twin of CreateCustom: the same validation and insert, but
        /// AppCache.HSNTaxLinkMASList is left as it was.
        /// </summary>
        public int Create(CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {
            string methodFlag = null;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Create", () => objHSNTaxLinkMAS))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.HSNTaxLinkMASRules.IsValid(objHSNTaxLinkMAS, out outMessage))
                    {
                        objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                        objHSNTaxLinkMAS.Id = objHSNTaxLinkMASDBMgr.Create(objHSNTaxLinkMAS);
                    }
                    else
                    {
                        throw new System.Exception(outMessage);
                    }


                }
            }
            catch (System.Exception FactoryBLBLL)
            {
                throw new System.Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return objHSNTaxLinkMAS.Id;
        }
        /// <summary>
        /// Database-only twin of UpdateCustom; the Update result is returned and
        /// AppCache.HSNTaxLinkMASList is not touched.
        /// </summary>
        public bool Update(CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {

            string methodName = null;
            bool result = false;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Update", () => objHSNTaxLinkMAS))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.HSNTaxLinkMASRules.IsValid(objHSNTaxLinkMAS, out outMessage))
                    {
                        objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                        result = objHSNTaxLinkMASDBMgr.Update(objHSNTaxLinkMAS);
                    }
                    else
                    {
                        throw new System.Exception(outMessage);
                    }

                }
            }
            catch (System.Exception FactoryBLBLL)
            {
                throw new System.Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return result;
        }

        /// <summary>
        /// Reads one record by id from the database; no cache lookup is involved.
        /// </summary>
        public CoreDomain.HSNTaxLinkMASDTO GetById(int id)
        {
            CoreDomain.HSNTaxLinkMASDTO objHSNTaxLinkMAS = null;

            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: GetById", () => id))
                {
                    objHSNTaxLinkMAS = objHSNTaxLinkMASDBMgr.GetByID(id);
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return objHSNTaxLinkMAS;
        }

        /// <summary>
        /// Always queries the database, whereas ListCustom prefers the cached copy and falls back
        /// to AppCache.
        /// </summary>
        public List<CoreDomain.HSNTaxLinkMASDTO> List()
        {
            List<CoreDomain.HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            string methodName = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: List", () => HSNTaxLinkMASList))
                {

                    methodName = auditScope.EventType;
                    objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                    HSNTaxLinkMASList = new List<CoreDomain.HSNTaxLinkMASDTO>();
                    HSNTaxLinkMASList = objHSNTaxLinkMASDBMgr.List();
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return HSNTaxLinkMASList;
        }
        /// <summary>
        /// Database-only delete; unlike DeleteCustom it does not clear AppCache.HSNTaxLinkMASList.
        /// </summary>
        public bool Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr objHSNTaxLinkMASDBMgr = null;
            bool result = false;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("HSNTaxLinkMAS: Delete", () => id))
                {
                    objHSNTaxLinkMASDBMgr = new PlatformDataAccess.DataAccessMgr.HSNTaxLinkMASDBMgr();
                    result = objHSNTaxLinkMASDBMgr.Delete(id);
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return result;
        }
    }
}

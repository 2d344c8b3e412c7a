/*
 * Business layer for package-item mappings. Batch create and update walk a list of DTOs, validate
 * each with PackageItemMappingMAPRules, write it through PackageItemMappingMAPDBMgr and then reset
 * AppCache.PackageItemMappingMAPList. Reads try CacheService under a string key and fall back to
 * AppCache's static lists when it returns null. ListItemByPackageId is the exception and queries
 * the manager directly. Each method runs in an AuditScope and rethrows failures as a new Exception
 * with the same message and the original as inner exception.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;
using CoreRules;
using Audit.Core;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    public class PackageItemMappingMAPBL : IPackageItemMappingMAPBL
    {
        #region Custom Methods
        public static CacheService cache;
        public static AppCache obj;
        /// <summary>
        /// Set by the field initializer before the constructor body runs, so the static
        /// CacheService is always built from this connection string.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public PackageItemMappingMAPBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Processes the list in order and stops at the first item that fails validation. Items
        /// before it are already inserted and keep their new ids, since nothing here undoes them.
        /// The return is "1" whenever no exception escapes, including for an empty list.
        /// </summary>
        public string CreateCustom(List<PackageItemMappingMAPDTO> objPackageItemMappingMAP)
        {
            string retCode = null;
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            List<PackageItemMappingMAPDTO> objPackageItemMappingMAPDTO = null;
            string retVal =null;
            try
            {

                using (var audit = AuditScope.Create("PackageItemMappingMAP: Create", () => objPackageItemMappingMAP))
                {
                    var valMsg = string.Empty;
                    // A null list throws at Count, which the catch below rewraps.
                    for (int i=0;i< objPackageItemMappingMAP.Count ;i++)
                    {
                        if (PackageItemMappingMAPRules.IsValid(objPackageItemMappingMAP[i], out valMsg))
                        {
                            objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
                            // The id returned by the manager is written back onto the caller's
                            // DTO, so the list passed in carries the new ids afterwards.
                            objPackageItemMappingMAP[i].Id = objPackageItemMappingMAPDBMgr.Create(objPackageItemMappingMAP[i]);

                            obj = new AppCache(redisCacheURL);
                            // The shared list is reset after each inserted item, so a list of
                            // three valid items resets it three times.
                            AppCache.PackageItemMappingMAPList = null;
                            var loclist = AppCache.PackageItemMappingMAPList;
                        }
                        else
                        {
                            throw new Exception(valMsg);
                        }

                    }
                        
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return "1";
        }
        /// <summary>
        /// Follows the same per-item order and stop-on-first-invalid rule as CreateCustom. Each
        /// manager Update result overwrites retVal, and none of them changes the "1" returned.
        /// </summary>
        public string UpdateCustom(List<PackageItemMappingMAPDTO> objPackageItemMappingMAP)
        {
            
            string retCode = null;
            bool retVal = false;
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            List<PackageItemMappingMAPDTO> objPackageItemMappingMAPDTO = null;
            string iReturn = null;
            try
            {

                using (var audit = AuditScope.Create("PackageItemMappingMAP: Update", () => objPackageItemMappingMAP))
                {
                    var valMsg = string.Empty;
                    for (int i = 0; i < objPackageItemMappingMAP.Count; i++)
                    {
                        if (PackageItemMappingMAPRules.IsValid(objPackageItemMappingMAP[i], out valMsg))
                        {
                            objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
                            retVal = objPackageItemMappingMAPDBMgr.Update(objPackageItemMappingMAP[i]);
                            obj = new AppCache(redisCacheURL);
                            AppCache.PackageItemMappingMAPList = null;
                            var loclist = AppCache.PackageItemMappingMAPList;
                        }
                        else
                        {
                            throw new Exception(valMsg);
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return "1";
        }
        /// <summary>
        /// Takes a package id, not a mapping id, and returns that package's mappings whose
        /// IsDeleted is true. The data comes from the cache or AppCache rather than the database.
        /// </summary>
        public IEnumerable<object> GetByIdCustom(int packageId)
        {
            List<PackageItemMASDTO> objPackageItemMASDTO = null;
            List<PackageItemMappingMAPDTO> objPackageItemMappingMAPDTO = null;
            PackageItemMappingMAPDTO objPackageItemMappingMAPDTOLocal = null;
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
            IEnumerable<object> retLocal = null;
            try
            {


                using (var audit = AuditScope.Create("PackageItemMappingMAP: GetById", () => packageId))
                {
                    objPackageItemMappingMAPDTO = cache.GetData<List<PackageItemMappingMAPDTO>>("PackageItemMappingMAP");
                    objPackageItemMASDTO = cache.GetData<List<PackageItemMASDTO>>("Package");
                    obj = new AppCache(redisCacheURL);
                    objPackageItemMappingMAPDTO = objPackageItemMappingMAPDTO == null ? AppCache.PackageItemMappingMAPList : objPackageItemMappingMAPDTO;
                    objPackageItemMASDTO = objPackageItemMASDTO == null ? AppCache.PackageItemList : objPackageItemMASDTO;

                }

                // Filtering happens after the using block. The IsDeleted != false test keeps only
                // true values, e.g. rows for package 3 with IsDeleted true, false, true yield two.
                // ToList fixes which entries are returned at call time, and a null source list
                // throws ArgumentNullException, which is rewrapped.
                retLocal = objPackageItemMappingMAPDTO.Where(pim => (pim.PackageId == packageId && pim.IsDeleted != false )).ToList();
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retLocal;
        }
        /// <summary>
        /// Returns the list cached under "PackageItemMappingMAP", or the AppCache list when that is
        /// null, without touching the database or filtering by package.
        /// </summary>
        public List<PackageItemMappingMAPDTO> ListCustom()
        {
            List<PackageItemMappingMAPDTO> PackageItemMappingMAPList = null;
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            string eventType = null;

            try
            {
                // The lambda captures the local variable, so the audit target read at scope end is
                // the loaded list.
                using (var audit = AuditScope.Create("PackageItemMappingMAP: List", () => PackageItemMappingMAPList))
                {
                    eventType = audit.EventType;
                    PackageItemMappingMAPList = cache.GetData<List<PackageItemMappingMAPDTO>>("PackageItemMappingMAP");
                    obj = new AppCache(redisCacheURL);
                    PackageItemMappingMAPList = PackageItemMappingMAPList == null ? AppCache.PackageItemMappingMAPList : PackageItemMappingMAPList;
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return PackageItemMappingMAPList;
        }

        /// <summary>
        /// Passes the package id as a string straight to the manager. Its results therefore come
        /// from the database, with whatever rows the manager's query returns, and not from
        /// GetByIdCustom's IsDeleted filter over cached data.
        /// </summary>
        public List<PackageItemMappingMAPDTO> ListItemByPackageId(string PackageId)
        {
            List<PackageItemMappingMAPDTO> PackageItemMappingMAPList = null;
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            string eventType = null;

            try
            {
                using (var audit = AuditScope.Create("PackageItemMappingMAP: List", () => PackageItemMappingMAPList))
                {
                    eventType = audit.EventType;

                    objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
                    PackageItemMappingMAPList= objPackageItemMappingMAPDBMgr.ListItemByPackageId(PackageId);
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return PackageItemMappingMAPList;
        }
        /// <summary>
        /// Deletes the mapping by id with no reference check, returns the manager's result as a
        /// string and then resets the shared mapping list.
        /// </summary>
        public string DeleteCustom(int id)
        {
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            bool retVal = false;
            List<ItemMASDTO> objItemMASDTO = null;
            string retCode = null;
            try
            {
                using (var audit = AuditScope.Create("PackageItemMappingMAP: Delete", () => id))
                {
                    objItemMASDTO = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    objItemMASDTO = objItemMASDTO == null ? AppCache.ItemMASList : objItemMASDTO;

                    objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
                    retCode = Convert.ToString(objPackageItemMappingMAPDBMgr.Delete(id));

                    // The reset happens only after Delete returns; if the manager throws, the
                    // shared list is left as it was.
                    obj = new AppCache(redisCacheURL);
                    AppCache.PackageItemMappingMAPList = null;
                    var loclist = AppCache.PackageItemMappingMAPList;
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retCode;
        }
        /// <summary>
        /// Passes Status to the manager for this mapping id and returns its result as a string,
        /// then resets the shared mapping list as DeleteCustom does.
        /// </summary>
        public string Active(int id, bool Status)
        {
            PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr objPackageItemMappingMAPDBMgr = null;
            bool retVal = false;
            List<ItemMASDTO> objItemMASDTO = null;
            string retCode = null;
            try
            {
                using (var audit = AuditScope.Create("PackageItemMappingMAP: Delete", () => id))
                {
                    objItemMASDTO = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    objItemMASDTO = objItemMASDTO == null ? AppCache.ItemMASList : objItemMASDTO;

                    objPackageItemMappingMAPDBMgr = new PlatformDataAccess.DataAccessMgr.PackageItemMappingMAPDBMgr();
                    retCode = Convert.ToString(objPackageItemMappingMAPDBMgr.Active(id, Status));

                    obj = new AppCache(redisCacheURL);
                    AppCache.PackageItemMappingMAPList = null;
                    var loclist = AppCache.PackageItemMappingMAPList;
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retCode;
        }
        #endregion
    }
}

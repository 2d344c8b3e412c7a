/*
 * Business operations for pack-size records. Each call opens an Audit.Core scope, validates writes
 * through PackSizeMASRules and hands storage to PackSizeMASDBMgr. The Custom variants also check
 * cached lists first. They read from the shared CacheService under "PackSizeMAS" or "ItemMAS", or
 * fall back to the matching AppCache static list when that read returns null. After a successful
 * write they set AppCache.PackSizeList to null. Their string results double as status: "Already"
 * or "Item Master" marks a blocked request, otherwise the data manager's result comes back as
 * text.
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
    /// Holds no per-call state apart from the connection string, so instances differ only in when
    /// they replaced the static cache.
    /// </summary>
    public class PackSizeMASBL : IPackSizeMASBL
    {
        /// <summary>
        /// Static, so one CacheService is shared by every instance, and each constructor call
        /// replaces it with one built from that instance's connection string.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Only ever assigned, with a new AppCache before each read or reset of the AppCache static
        /// lists; the methods then go through the static properties, not this instance.
        /// </summary>
        public static AppCache? obj;
        /// <summary>
        /// Resolved once per instance as a field initializer, before the constructor body runs, so
        /// it is ready when the constructor builds the cache.
        /// </summary>
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public PackSizeMASBL()
        {
            // Overwrites the shared static cache, so every instance created later swaps the
            // CacheService that all instances read from.
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
      
        /// <summary>
        /// Returns "Already" when a matching record exists, otherwise the new id as text; invalid
        /// input throws instead of returning a status.
        /// </summary>
        public string CreateCustom(PackSizeMASDTO objPackSizeMAS)
        {
            string strmessage = null;
            PackSizeMASDBMgr mgr = null;
            List<PackSizeMASDTO>? listmngr = null;
            string result = null;

            try
            {
                // The lambda hands the DTO to the audit scope, so the audited target is the object
                // as it stands when the scope reads it.
                using (AuditScope.Create("PackSizeMAS: Create", () => objPackSizeMAS))
                {
                    string message = string.Empty;
                    if (PackSizeMASRules.IsValid(objPackSizeMAS, out message))
                    {
                        // Needs the "PackSizeMAS" key to hold a List<PackSizeMASDTO>; a missing
                        // entry comes back as null and is handled on the next lines.
                        listmngr = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                        obj = new AppCache(redisCacheURL);
                        // The fallback list must not be null, or the Where below throws and the
                        // catch rewraps that error.
                        listmngr = listmngr == null ? AppCache.PackSizeList : listmngr;
                        // Counts cached records whose Name matches after ToLower and whose
                        // IsDeleted is true, in the same HospitalId and BranchId; e.g. "BOX" in
                        // the cache and "Box" submitted both become "box" and match, so one hit
                        // gives businessCheck 1.
                        var businessCheck = listmngr.Where(DM => DM.Name.ToLower() == objPackSizeMAS.Name.ToLower() && DM.IsDeleted == true && DM.HospitalId == objPackSizeMAS.HospitalId && DM.BranchId == objPackSizeMAS.BranchId).Select(DM => DM.Name).Count();
                        if (businessCheck > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            mgr = new PackSizeMASDBMgr();
                            // The id from mgr.Create is turned into text, e.g. 42 becomes "42",
                            // since this method returns strings for both outcomes.
                            result = Convert.ToString(mgr.Create(objPackSizeMAS));
                            obj = new AppCache(redisCacheURL);
                            // Resets the AppCache list after the insert; the value read back into
                            // listmngr is not returned.
                            AppCache.PackSizeList = null;
                            listmngr = AppCache.PackSizeList;
                        }
                    }
                    else
                    {
                        // Thrown inside the try, so the catch below wraps it once more with the
                        // same message.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the rules message, reaches callers as a plain Exception
                // whose InnerException holds the original.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Same flow as CreateCustom, but it returns the data manager's update result as text when
        /// no clash is found.
        /// </summary>
        public string UpdateCustom(PackSizeMASDTO objPackSizeMAS)
        {
            string strmessage = null;
            bool success = false;
            PackSizeMASDBMgr mgr = null;
            List<PackSizeMASDTO>? listmngr = null;
            string result = null;

            try
            {
                using (AuditScope.Create("PackSizeMAS: Update", () => objPackSizeMAS))
                {
                    string message = string.Empty;
                    if (PackSizeMASRules.IsValid(objPackSizeMAS, out message))
                    {
                        listmngr = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                        obj = new AppCache(redisCacheURL);
                        listmngr = listmngr == null ? AppCache.PackSizeList : listmngr;
                        // The extra Id check keeps the record from clashing with itself: renaming
                        // id 5 to "Box" is blocked only when some other id already matches.
                        var businessCheck = listmngr.Where(DM => DM.Name.ToLower() == objPackSizeMAS.Name.ToLower() && DM.Id != objPackSizeMAS.Id && DM.IsDeleted == true && DM.HospitalId == objPackSizeMAS.HospitalId && DM.BranchId == objPackSizeMAS.BranchId).Select(DM => DM.Name).Count();
                        if (businessCheck > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            mgr = new PackSizeMASDBMgr();
                            result = Convert.ToString(mgr.Update(objPackSizeMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.PackSizeList = null;
                            listmngr = AppCache.PackSizeList;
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
        /// Reads straight from the data manager; no cache lookup happens here.
        /// </summary>
        public PackSizeMASDTO GetByIdCustom(int id)
        {
            PackSizeMASDTO result = null;
            PackSizeMASDBMgr mgr = new PackSizeMASDBMgr();

            try
            {
                using (AuditScope.Create("PackSizeMAS: GetById", () => id))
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
        /// Prefers the "PackSizeMAS" cache entry and only falls back to AppCache.PackSizeList when
        /// that read is null, so the result can be whatever the cache holds.
        /// </summary>
        public List<PackSizeMASDTO> ListCustom()
        {
            List<PackSizeMASDTO> PackSizeMASList = null;
            PackSizeMASDBMgr mgr = null;
            string category = null;

            try
            {
                // The audit target lambda reads PackSizeMASList, so it sees the list assigned
                // inside the scope.
                using (var scope = AuditScope.Create("PackSizeMAS: List", () => PackSizeMASList))
                {
                    category = scope.EventType;

                    PackSizeMASList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                    obj = new AppCache(redisCacheURL);
                    PackSizeMASList =PackSizeMASList == null? AppCache.PackSizeList: PackSizeMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return PackSizeMASList;
        }

        /// <summary>
        /// Returns "Item Master" when a cached item still refers to this pack size, otherwise the
        /// result of mgr.Delete as text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            PackSizeMASDBMgr mgr = null;
            bool success = false;
            List<ItemMASDTO>? listmngr = null;
            string result = null;
            try
            {
                using (AuditScope.Create("PackSizeMAS: Delete", () => id))
                {
                    listmngr = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    listmngr = listmngr == null ? AppCache.ItemMASList : listmngr;
                    // Blocks only on items with this PackSizeId where both IsActive and IsDeleted
                    // are true; e.g. an item with IsActive true and IsDeleted false does not
                    // count.
                    var businessCheck = listmngr.Where(IM => IM.PackSizeId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                    if (businessCheck > 0)
                    {
                        result = "Item Master";
                    }
                    else
                    {
                        mgr = new PackSizeMASDBMgr();
                        result = Convert.ToString(mgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        // Resets the pack-size list only after the data manager call, so a blocked
                        // request leaves the cache as it was.
                        AppCache.PackSizeList = null;
                        List<PackSizeMASDTO>? listmngr1 = AppCache.PackSizeList;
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
        /// Runs the same item check as DeleteCustom before calling mgr.Active, and records under
        /// the "PackSizeMAS: Delete" audit event name.
        /// </summary>
        public string Active(int id,Boolean Status)
        {
            PackSizeMASDBMgr mgr = null;
            bool success = false;
            List<ItemMASDTO>? listmngr = null;
            string result = null;

            try
            {
                using (AuditScope.Create("PackSizeMAS: Delete", () => id))
                {
                    listmngr = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    listmngr = listmngr == null ? AppCache.ItemMASList : listmngr;
                    var businessCheck = listmngr.Where(IM => IM.PackSizeId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                    if (businessCheck > 0)
                    {
                        result = "Item Master";
                    }
                    else
                    {
                        mgr = new PackSizeMASDBMgr();
                        // Status is passed through unchanged to the data manager, and its result
                        // becomes the returned text.
                        result = Convert.ToString(mgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.PackSizeList = null;
                        List<PackSizeMASDTO>? listmngr1 = AppCache.PackSizeList;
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
        /// Validates and inserts with no name check and no AppCache reset, writing the new id back
        /// onto the DTO before returning it.
        /// </summary>
        public int Create(PackSizeMASDTO objPackSizeMAS)
        {
            string strmessage = null;
            PackSizeMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PackSizeMAS: Create", () => objPackSizeMAS))
                {
                    string message = string.Empty;
                    if (PackSizeMASRules.IsValid(objPackSizeMAS, out message))
                    {
                        mgr = new PackSizeMASDBMgr();
                        objPackSizeMAS.Id = mgr.Create(objPackSizeMAS);                      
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
            return objPackSizeMAS.Id;
        }

        /// <summary>
        /// Returns the data manager's update result; the false default is returned only if no
        /// exception occurs and the update leaves it unset.
        /// </summary>
        public bool Update(PackSizeMASDTO objPackSizeMAS)
        {
            string strmessage = null;
            bool success = false;
            PackSizeMASDBMgr mgr = null;

            try
            {
                using (AuditScope.Create("PackSizeMAS: Update", () => objPackSizeMAS))
                {
                    string message = string.Empty;
                    if (PackSizeMASRules.IsValid(objPackSizeMAS, out message))
                    {
                        mgr = new PackSizeMASDBMgr();
                        success = mgr.Update(objPackSizeMAS);                      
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
        /// Same database read as GetByIdCustom, audited under the same event name.
        /// </summary>
        public PackSizeMASDTO GetById(int id)
        {
            PackSizeMASDTO result = null;
            PackSizeMASDBMgr mgr = new PackSizeMASDBMgr();

            try
            {
                using (AuditScope.Create("PackSizeMAS: GetById", () => id))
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
        /// Always queries the data manager and never consults or fills the cache.
        /// </summary>
        public List<PackSizeMASDTO> List()
        {
            List<PackSizeMASDTO> PackSizeMASList = null;
            PackSizeMASDBMgr mgr = null;
            string category = null;

            try
            {
                using (var scope = AuditScope.Create("PackSizeMAS: List", () => PackSizeMASList))
                {
                    category = scope.EventType;
                    mgr = new PackSizeMASDBMgr();
                    PackSizeMASList = new List<PackSizeMASDTO>();
                    PackSizeMASList = mgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return PackSizeMASList;
        }

        public bool Delete(int id)
        {
            PackSizeMASDBMgr mgr = null;
            bool success = false;
            try
            {
                using (AuditScope.Create("PackSizeMAS: Delete", () => id))
                {
                    mgr = new PackSizeMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                // Wraps failures the same way as the other methods, keeping the original as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            return success;
        }
    }
}

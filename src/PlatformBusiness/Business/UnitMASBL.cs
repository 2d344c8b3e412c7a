/*
 * Manages unit master records with the same layering: audited methods, validation through
 * UnitMASRules and writes through UnitMASDBMgr. CreateCustom and UpdateCustom check for a name
 * clash before writing, using the Redis "UnitMaster" list or, when that key returns null,
 * AppCache.UnitMasterList. After writing they clear AppCache.UnitMasterList. DeleteCustom and
 * Active first check the item master list for items that use the unit. ListCustom serves cached
 * data only, while List and GetById read the database, and caught exceptions are rethrown wrapped
 * with the original as InnerException.
 */
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CoreRules;
using Audit.Core;
using GarvenorOnePlatform;
using static System.Net.Mime.MediaTypeNames;
using PlatformBaseLibrary;
using System.Linq;
using System.Data;
using System.Xml.Schema;

namespace PlatformBusiness.Business
{
    public class UnitMASBL : IUnitMASBL
    {
        /// <summary>
        /// Shared by all instances and replaced on every construction with one built from that
        /// instance's connection string.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public UnitMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Returns "Already" on a name clash. Otherwise it returns dbMgr.Create's result as a
        /// string, and a failed validation throws with the rule's reason.
        /// </summary>
        public string CreateCustom(UnitMASDTO objUnitMAS)
        {
            string result = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Create", () => objUnitMAS))
                {
                    string reason = String.Empty;
                    if (UnitMASRules.IsValid(objUnitMAS, out reason))
                    {
                        UnitMASDBMgr dbMgr = null;
                        var UnitMasList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                        obj = new AppCache(redisCacheURL);
                        // A null from Redis means a miss, so the static AppCache list is used. If
                        // that is null as well, the Where below throws and the catch rewraps it.
                        UnitMasList = UnitMasList == null ? AppCache.UnitMasterList : UnitMasList;
                        // Names compare case-insensitively through ToLower within the same
                        // HospitalId, and only rows with IsDeleted true count. Example: an
                        // existing "KG" with IsDeleted true for hospital 1 makes "kg" for hospital
                        // 1 return "Already", while the same name for hospital 2 is inserted. A
                        // null Name on either side throws NullReferenceException, which the catch
                        // rewraps.
                        int count = UnitMasList.Where(UL => (UL.Name.ToLower() == objUnitMAS.Name.ToLower()) && UL.IsDeleted == true && (UL.HospitalId == objUnitMAS.HospitalId) ).Select(UL => UL.Name).Count();
                        if (count > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            dbMgr = new UnitMASDBMgr();
                            result = Convert.ToString(dbMgr.Create(objUnitMAS));
                            obj = new AppCache(redisCacheURL);
                            // Clears the static fallback after the insert. The value read back on
                            // the next line is discarded, and the Redis "UnitMaster" key is left
                            // unchanged.
                            AppCache.UnitMasterList = null;
                            var hospMasterList = AppCache.UnitMasterList;
                        }

                    }
                    else
                    {
                        throw new Exception(reason);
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
        /// Same as CreateCustom, except the unit's own Id is left out of the clash check. The
        /// result is dbMgr.Update's bool as "True" or "False".
        /// </summary>
        public string UpdateCustom(UnitMASDTO objUnitMAS)
        {
            string result = null;
            bool success = false;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Update", () => objUnitMAS))
                {
                    string reason = String.Empty;
                    if (UnitMASRules.IsValid(objUnitMAS, out reason))
                    {
                        UnitMASDBMgr dbMgr = null;
                        var UnitMasList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                        obj = new AppCache(redisCacheURL);
                        UnitMasList = UnitMasList == null ? AppCache.UnitMasterList : UnitMasList;
                        // Example: renaming unit 7 from "Kg" to "KG" matches only unit 7 itself,
                        // which the Id test excludes, so the update goes ahead.
                        int count = UnitMasList.Where(UL => (UL.Name.ToLower() == objUnitMAS.Name.ToLower()) && (UL.Id != objUnitMAS.Id)  && UL.IsDeleted == true && (UL.HospitalId == objUnitMAS.HospitalId)).Select(UL => UL.Name).Count();
                        if (count > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            dbMgr = new UnitMASDBMgr();
                            result = Convert.ToString(dbMgr.Update(objUnitMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.UnitMasterList = null;
                            var hospMasterList = AppCache.UnitMasterList;
                        }

                    }
                    else
                    {
                        throw new Exception(reason);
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
        /// Returns the cached list without a database call. The result is null only when both Redis
        /// and AppCache give null.
        /// </summary>
        public List<UnitMASDTO> ListCustom()
        {
            List<UnitMASDTO>  UnitMASList = null;
            UnitMASDBMgr dbMgr = null;
            string type = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: List", () => UnitMASList))
                {
                    type = scope.EventType;
                    UnitMASList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                    obj = new AppCache(redisCacheURL);
                    // Audit.NET evaluates the target lambda again when the scope is disposed, so
                    // the audit sees the list assigned here.
                    UnitMASList = UnitMASList == null ? AppCache.UnitMasterList : UnitMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return UnitMASList;
        }
        /// <summary>
        /// Returns "Item Master" when an item uses this unit id as OrderUnitId or UnitId with
        /// IsDeleted and IsActive both true. Otherwise it deletes the unit and returns
        /// dbMgr.Delete's result as a string.
        /// </summary>
        public string DeleteCustom(int id)
        {
            UnitMASDBMgr dbMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMaterList = null;
            string ddd = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Delete", () => id))
                {
                    ItemMaterList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMaterList = ItemMaterList == null ? AppCache.ItemMASList : ItemMaterList;
                    // Example: id 3 is blocked by an item with OrderUnitId 3, IsDeleted true and
                    // IsActive true. With IsActive false on that item, the delete goes ahead.
                    int count = ItemMaterList.Where(IM => ((IM.OrderUnitId == id || IM.UnitId == id) && IM.IsDeleted == true) && (IM.IsActive == true)).Select(IM => IM.Id).Count();
                    if(count > 0)
                    {
                        ddd = "Item Master";
                    }
                    else
                    {
                    dbMgr = new UnitMASDBMgr();
                    ddd = Convert.ToString(dbMgr.Delete(id));
                    obj = new AppCache(redisCacheURL);
                    // Runs only on the delete path. When an item blocks the delete, neither the
                    // database nor the fallback list changes.
                    AppCache.UnitMasterList = null;
                    var UnitMasterList = AppCache.UnitMasterList;
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return ddd;
        }
        /// <summary>
        /// Runs the same item check before changing the unit's status through dbMgr.Active. It
        /// returns "Item Master" or dbMgr.Active's result as a string.
        /// </summary>
        public string Active(int id, bool Status)
        {
            UnitMASDBMgr dbMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMaterList = null;
            string ddd = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Delete", () => id))
                {
                    ItemMaterList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMaterList = ItemMaterList == null ? AppCache.ItemMASList : ItemMaterList;
                    int count = ItemMaterList.Where(IM => ((IM.OrderUnitId == id || IM.UnitId == id) && IM.IsDeleted == true) && (IM.IsActive == true)).Select(IM => IM.Id).Count();
                    if (count > 0)
                    {
                        ddd = "Item Master";
                    }
                    else
                    {
                        dbMgr = new UnitMASDBMgr();
                        ddd = Convert.ToString(dbMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.UnitMasterList = null;
                        var UnitMasterList = AppCache.UnitMasterList;
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return ddd;
        }
        /// <summary>
        /// A validated insert with no name check and no cache clearing. The returned Id is also
        /// written onto the caller's DTO.
        /// </summary>
        public int Create(UnitMASDTO objUnitMAS)
        {
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Create", () => objUnitMAS))
                {
                    string reason = String.Empty;
                    if (UnitMASRules.IsValid(objUnitMAS, out reason))
                    {
                        UnitMASDBMgr dbMgr = null;
                        dbMgr = new UnitMASDBMgr();
                        objUnitMAS.Id = dbMgr.Create(objUnitMAS);
                    }
                    else
                    {
                        throw new Exception(reason);
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return (objUnitMAS.Id);
        }
        /// <summary>
        /// Returns dbMgr.Update's result directly, without UpdateCustom's clash check or cache
        /// clearing.
        /// </summary>
        public bool Update(UnitMASDTO objUnitMAS)
        {
            string result = null;
            bool success = false;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Update", () => objUnitMAS))
                {
                    string reason = String.Empty;
                    if (UnitMASRules.IsValid(objUnitMAS, out reason))
                    {
                        UnitMASDBMgr dbMgr = null;
                        dbMgr = new UnitMASDBMgr();
                        success = dbMgr.Update(objUnitMAS);
                    }
                    else
                    {
                        throw new Exception(reason);
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return (success);
        }
        public UnitMASDTO GetById(int id)
        {
            UnitMASDTO result = null;
            // Constructed before the try, so a failure here is not rewrapped.
            UnitMASDBMgr dbMgr = new UnitMASDBMgr();
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: GetById", () => id))
                {
                    result = dbMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Loads from the database on every call rather than from the cached lists that ListCustom
        /// returns.
        /// </summary>
        public List<UnitMASDTO> List()
        {
            List<UnitMASDTO> UnitMASList = null;
            UnitMASDBMgr dbMgr = null;
            string type = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: List", () => UnitMASList))
                {
                    type = scope.EventType;
                    dbMgr = new UnitMASDBMgr();
                    UnitMASList = new List<UnitMASDTO>();
                    UnitMASList = dbMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return UnitMASList;
        }



        public bool Delete(int id)
        {
            UnitMASDBMgr dbMgr = null;
            bool result = false;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitMAS: Delete", () => id))
                {
                    dbMgr = new UnitMASDBMgr();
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

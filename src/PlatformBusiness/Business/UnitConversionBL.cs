/*
 * Manages unit conversion records. Each method opens an Audit.NET scope, validates writes through
 * UnitConversionRules and sends them to UnitConversionDBMgr. The *Custom methods read lists from
 * the Redis-backed CacheService, and fall back to AppCache's static lists when a key returns null.
 * They use those lists for duplicate or dependency checks, and after a database write they clear
 * AppCache.UnitConversionList. Create, Update, GetById and List go straight to the database with
 * no duplicate check and no cache clearing. Every exception is rethrown as a plain Exception with
 * the same message and the original as InnerException.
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
using Microsoft.AspNetCore.Components.Routing;
using System.Xml.Schema;

namespace PlatformBusiness.Business
{
    public class UnitConversionBL : IUnitConversionBL
    {
        /// <summary>
        /// Static, so all instances share one CacheService, and each constructor call replaces it
        /// with a new one built from that instance's connection string.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        /// <summary>
        /// Resolved once per instance from DataFactory before the constructor body runs, so the
        /// constructor can build the shared cache from it.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public UnitConversionBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Returns "Already" when a matching conversion exists. Otherwise it returns dbMgr.Create's
        /// result as a string, so 42 becomes "42". A failed validation throws with the rule's
        /// reason as the message.
        /// </summary>
        public string CreateCustom(UnitConversionDTO objUnitConversion)
        {
            string result = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Create", () => objUnitConversion))
                {
                    string reason = String.Empty;
                    if (UnitConversionRules.IsValid(objUnitConversion, out reason))
                    {
                        UnitConversionDBMgr dbMgr = null;
                        var UnitConversionList = cache.GetData<List<UnitConversionDTO>>("UnitConversion");
                        obj = new AppCache(redisCacheURL);
                        // A null from the Redis key is treated as a miss, and AppCache's static
                        // list stands in. If both are null, the Where below throws and the catch
                        // rewraps it.
                        UnitConversionList = UnitConversionList == null ? AppCache.UnitConversionList : UnitConversionList;
                        // A duplicate has the same ordered Fromunit/Tounit pair and the same
                        // HospitalId, whatever its active or deleted flags. Example: an existing
                        // 3→5 for hospital 1 makes a new 3→5 for hospital 1 return "Already",
                        // while 5→3, or 3→5 for hospital 2, is inserted.
                        int count = UnitConversionList.Where(UL => UL.Fromunit == objUnitConversion.Fromunit && UL.Tounit == objUnitConversion.Tounit && (UL.HospitalId == objUnitConversion.HospitalId) ).Select(UL => UL.Id).Count();
                        if (count > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            dbMgr = new UnitConversionDBMgr();
                            result = Convert.ToString(dbMgr.Create(objUnitConversion));
                            obj = new AppCache(redisCacheURL);
                            // After the insert the static fallback list is cleared and the
                            // property is read back, and that value is discarded. The Redis
                            // "UnitConversion" key is not changed here.
                            AppCache.UnitConversionList = null;
                            var UnitConver = AppCache.UnitConversionList;
                        }

                    }
                    else
                    {
                        // Thrown inside the try, so the caller receives it wrapped once more with
                        // the same message.
                        throw new Exception(reason);
                    }
                }
            }
            catch (Exception ex)
            {

                // The new exception keeps the message and holds the original in InnerException, so
                // callers see the type Exception at the outer level.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Follows the same flow as CreateCustom, but leaves the edited row out of the duplicate
        /// check. It returns dbMgr.Update's bool as "True" or "False".
        /// </summary>
        public string UpdateCustom(UnitConversionDTO objUnitConversion)
        {
            string result = null;
            bool success = false;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Update", () => objUnitConversion))
                {
                    string reason = String.Empty;
                    if (UnitConversionRules.IsValid(objUnitConversion, out reason))
                    {
                        UnitConversionDBMgr dbMgr = null;
                        var UnitConversionList = cache.GetData<List<UnitConversionDTO>>("UnitConversion");
                        obj = new AppCache(redisCacheURL);
                        UnitConversionList = UnitConversionList == null ? AppCache.UnitConversionList : UnitConversionList; 

                        // UL.Id != Id excludes the record itself. Updating Id 7, stored as 3→5 for
                        // hospital 1, with unchanged units counts 0. Another row 9 holding 3→5 for
                        // hospital 1 counts 1 and blocks the update.
                        int count = UnitConversionList.Where(UL => UL.Id != objUnitConversion.Id && UL.Fromunit == objUnitConversion.Fromunit && UL.Tounit == objUnitConversion.Tounit && (UL.HospitalId == objUnitConversion.HospitalId) ).Select(UL => UL.Id).Count();
                        if (count > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            dbMgr = new UnitConversionDBMgr();
                            result = Convert.ToString(dbMgr.Update(objUnitConversion));
                            obj = new AppCache(redisCacheURL);
                            AppCache.UnitConversionList = null;
                            var UnitConver = AppCache.UnitConversionList;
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
        /// Builds display rows by joining each conversion to the unit master twice: once for the
        /// from-unit name and once for the to-unit name.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<UnitConversionDTO> UnitConversionList = null;
            List<UnitMASDTO> UnitMASTERList = null;
            UnitConversionDBMgr dbMgr = null;
            IEnumerable<object> result = null;
            string type = null;
            try
            {
                // Audit.NET reads the target lambda when the scope opens and again when it is
                // disposed, so the audit records the list variable as it stands at each point.
                using (AuditScope scope = AuditScope.Create("UnitConversion: List", () => UnitConversionList))
                {
                    type = scope.EventType;
                    UnitMASTERList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                    UnitConversionList = cache.GetData<List<UnitConversionDTO>>("UnitConversion");
                    obj = new AppCache(redisCacheURL);
                    UnitMASTERList = UnitMASTERList == null ? AppCache.UnitMasterList : UnitMASTERList;
                    UnitConversionList = UnitConversionList == null ? AppCache.UnitConversionList : UnitConversionList;


                    // Join is an inner join. A conversion whose Fromunit or Tounit matches no
                    // UnitMaster Id is dropped, and a unit Id listed twice in the master list
                    // yields one row per match. The query is deferred, so it runs when the caller
                    // enumerates the result, after the audit scope has closed and outside this
                    // try/catch.
                    result = UnitConversionList.Join(UnitMASTERList,
                        uc => uc.Fromunit,// First Table Key  
                        fu => fu.Id,   // Second Table Key  
                        (uc, fu) => new { uc, fu })
                        .Join(UnitMASTERList,
                        c => c.uc.Tounit,// First Table Key  
                        tu => tu.Id,   // Second Table Key  
                        (c, tu) => new
                        {
                            UCID = c.uc.Id,
                            FUTID = c.fu.Id,
                            TUTID = tu.Id,
                            FUT = c.fu.Name,
                            TUT = tu.Name,
                            CFTT = c.uc.ConversionFactor,
                            UCDESC = c.uc.description,
                            UCStatus = c.uc.IsActive,
                            UCdel = c.uc.IsDeleted,
                            HosId = c.uc.HospitalId
                        })
                        ;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Returns "Item Master" when any item refers to the id through OrderUnitId or UnitId and
        /// has both IsDeleted and IsActive true. Otherwise it deletes the record and returns
        /// dbMgr.Delete's result as a string.
        /// </summary>
        public string DeleteCustom(int id)
        {
            UnitConversionDBMgr dbMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMaterList = null;
            string ddd = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Delete", () => id))
                {
                    ItemMaterList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMaterList = ItemMaterList == null ? AppCache.ItemMASList : ItemMaterList;
                    // The given id is compared with the item's unit columns. Example: id 4 is
                    // blocked by an item with UnitId 4, IsDeleted true and IsActive true, but not
                    // by one with IsActive false.
                    int count = ItemMaterList.Where(IM => ((IM.OrderUnitId == id || IM.UnitId == id) && IM.IsDeleted == true) && (IM.IsActive == true)).Select(IM => IM.Id).Count();
                    if(count > 0)
                    {
                        ddd = "Item Master";
                    }
                    else
                    {
                   
                    dbMgr = new UnitConversionDBMgr();
                    ddd = Convert.ToString(dbMgr.Delete(id));
                    obj = new AppCache(redisCacheURL);
                    // Runs only on the delete path. When an item blocks the delete, neither the
                    // database nor the fallback list is changed.
                    AppCache.UnitConversionList = null;
                    var UnitConver = AppCache.UnitConversionList;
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
        /// Runs the same item check as DeleteCustom. When no item blocks, it sets the status
        /// through dbMgr.Active and returns its result as a string, or returns "Item Master" when
        /// blocked.
        /// </summary>
        public string Active(int id, bool Status)
        {
            UnitConversionDBMgr dbMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMaterList = null;
            string ddd = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Delete", () => id))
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

                        dbMgr = new UnitConversionDBMgr();
                        ddd = Convert.ToString(dbMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.UnitConversionList = null;
                        var UnitConver = AppCache.UnitConversionList;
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
        /// Validates and inserts without CreateCustom's duplicate check or cache clearing. The new
        /// Id is written back onto the passed DTO, so the caller's object changes too.
        /// </summary>
        public int Create(UnitConversionDTO objUnitConversion)
        {
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Create", () => objUnitConversion))
                {
                    string reason = String.Empty;
                    if (UnitConversionRules.IsValid(objUnitConversion, out reason))
                    {
                        UnitConversionDBMgr dbMgr = null;
                        dbMgr = new UnitConversionDBMgr();
                        objUnitConversion.Id = dbMgr.Create(objUnitConversion);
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
            return (objUnitConversion.Id);
        }
        /// <summary>
        /// Returns dbMgr.Update's result directly. Unlike UpdateCustom, it neither checks for
        /// duplicates nor clears AppCache.UnitConversionList.
        /// </summary>
        public bool Update(UnitConversionDTO objUnitConversion)
        {
            string result = null;
            bool success = false;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: Update", () => objUnitConversion))
                {
                    string reason = String.Empty;
                    if (UnitConversionRules.IsValid(objUnitConversion, out reason))
                    {
                        UnitConversionDBMgr dbMgr = null;
                        dbMgr = new UnitConversionDBMgr();
                        success = dbMgr.Update(objUnitConversion);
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
        public UnitConversionDTO GetById(int id)
        {
            UnitConversionDTO result = null;
            // Built outside the try, so an exception from the constructor reaches the caller
            // without the rewrap.
            UnitConversionDBMgr dbMgr = new UnitConversionDBMgr();
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: GetById", () => id))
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
        /// Reads straight from the database, bypassing both the Redis key and AppCache. The empty
        /// list made first is replaced by dbMgr.List's result.
        /// </summary>
        public List<UnitConversionDTO> List()
        {
            List<UnitConversionDTO> UnitConversionList = null;
            UnitConversionDBMgr dbMgr = null;
            string type = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("UnitConversion: List", () => UnitConversionList))
                {
                    type = scope.EventType;
                    dbMgr = new UnitConversionDBMgr();
                    UnitConversionList = new List<UnitConversionDTO>();
                    UnitConversionList = dbMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return UnitConversionList;
        }
    }
}

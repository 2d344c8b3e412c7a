/*
 * Manages manufacture master records. It offers validated create and update with a duplicate name
 * check, a numbered listing, and delete or activation changes that are blocked while linked item
 * records exist. The custom methods read lists from CacheService under the keys "Manufactures" and
 * "ItemMAS", and fall back to the static lists on AppCache when the cache returns null. After each
 * successful write through ManufactureMASDBMgr, they set AppCache.ManufactureList to null and read
 * it back. The plain Create, Update, GetById and List methods call the data access manager
 * directly, with no cache use or duplicate check.
 */
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using GarvenorOnePlatform;
using PlatformDataAccess;
using StackExchange.Redis;
using Audit.Core;
using System.Linq;

namespace PlatformBusiness.Business
{
    public class ManufactureMASBL: IManufactureMASBL
    {
        public static CacheService cache;
        /// <summary>
        /// Static holder for the AppCache instance that each custom method creates before reading
        /// AppCache's static lists; every such call overwrites it.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Field initializers run before the constructor body, so this connection string is already
        /// set when the constructor passes it to CacheService.
        /// </summary>
        private String redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// The cache field is static, so each new instance replaces the CacheService shared by all
        /// instances, and every instance then reads through the newest one.
        /// </summary>
        public ManufactureMASBL() 
        {
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when a matching manufacture exists, otherwise the string form of the
        /// value ManufactureMASDBMgr.Create returns. A match means the same name ignoring case, the
        /// same HospitalId and the same BranchId, among cached entries whose IsDeleted flag is
        /// true. For example, a cached "Acme" with HospitalId 3, BranchId 7 and IsDeleted true
        /// makes a new "ACME" for hospital 3, branch 7 return "Already", while the same name for
        /// branch 8 is inserted.
        /// </summary>
        public string CreateCustom(ManufactureMASDTO objManufactureMAS)
        {
            string strCacheKey = "";
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            List<ManufactureMASDTO> ObjManufacture = null;
            string Msg = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Create", () => objManufactureMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureMASRules.IsValid(objManufactureMAS, out strErr))
                    {
                        // The cache is read first; only a null result from it selects
                        // AppCache.ManufactureList instead.
                        ObjManufacture = cache.GetData<List<ManufactureMASDTO>>("Manufactures");
                        obj = new AppCache(redisCacheURL);
                        ObjManufacture = ObjManufacture == null ? AppCache.ManufactureList : ObjManufacture;
                        // A null Name on the input or on an entry throws NullReferenceException
                        // here. If both list sources gave null, the query throws
                        // ArgumentNullException. The catch wraps either case.
                        int Count = (from ml in ObjManufacture
                                     where ml.Name.ToLower() == objManufactureMAS.Name.ToLower() && ml.IsDeleted
                                     && ml.HospitalId == objManufactureMAS.HospitalId && ml.BranchId == objManufactureMAS.BranchId
                                     select ml.Name).Count();

                        if (Count > 0)
                        {
                            Msg = "Already";
                        }
                        else
                        {
                            objManufactureMASDBMgr =
                                        new ManufactureMASDBMgr();
                            Msg =
                                  Convert.ToString(objManufactureMASDBMgr.Create(objManufactureMAS));

                            // After the insert, the static AppCache.ManufactureList is set to null
                            // and read back; what that does is defined inside AppCache.
                            obj = new AppCache(redisCacheURL);
                            AppCache.ManufactureList = null;
                            ObjManufacture = AppCache.ManufactureList;
                        }

                    }
                    else
                    {
                        throw new Exception(strErr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Msg;
        }

        /// <summary>
        /// Uses the same duplicate check as CreateCustom, but skips the entry with the record's own
        /// Id. Saving Id 5 under its current name, or changing "Acme" to "acme" on Id 5, is
        /// therefore not a duplicate. Returns "Already" or the string form of
        /// ManufactureMASDBMgr.Update's result.
        /// </summary>
        public string UpdateCustom(ManufactureMASDTO objManufactureMAS)
        {
            string strCacheKey = "";
            bool blResult = false;
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            List<ManufactureMASDTO> ObjManufacture = null;
            string Msg = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Update", () => objManufactureMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureMASRules.IsValid(objManufactureMAS, out strErr))
                    {

                        // Same source order as CreateCustom: the cache key "Manufactures" first,
                        // then AppCache.ManufactureList only if the cache gives null.
                        ObjManufacture = cache.GetData<List<ManufactureMASDTO>>("Manufactures");
                        obj = new AppCache(redisCacheURL);
                        ObjManufacture = ObjManufacture == null ? AppCache.ManufactureList : ObjManufacture;
                        int Count = (from ml in ObjManufacture
                                     where ml.Name.ToLower() == objManufactureMAS.Name.ToLower() && ml.Id != objManufactureMAS.Id && ml.IsDeleted
                                     && ml.HospitalId == objManufactureMAS.HospitalId && ml.BranchId == objManufactureMAS.BranchId
                                     select ml.Name).Count();
                        if (Count > 0)
                        {
                            Msg = "Already";
                        }
                        else
                        {
                            objManufactureMASDBMgr =
                                    new ManufactureMASDBMgr();
                            Msg =
                                       Convert.ToString(objManufactureMASDBMgr.Update(objManufactureMAS));
                            // A successful update clears and rereads AppCache.ManufactureList, the
                            // same step CreateCustom takes after an insert.
                            obj = new AppCache(redisCacheURL);
                            AppCache.ManufactureList = null;
                            ObjManufacture = AppCache.ManufactureList;
                        }
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return Msg;
        }
        /// <summary>
        /// Returns the entries whose IsDeleted flag is true as anonymous rows. Each row carries a
        /// running serial number sno, the id, selected fields and the creation date as text. The
        /// list comes from the cache key "Manufactures" or, when that is null, from
        /// AppCache.ManufactureList.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<ManufactureMASDTO> ManufactureMASList = null;
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            IEnumerable<object> object1 = null;
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: List", () => ManufactureMASList))
                {
                    eventype = audit.EventType;
                    ManufactureMASList = cache.GetData<List<ManufactureMASDTO>>("Manufactures");
                    obj = new AppCache(redisCacheURL);
                    ManufactureMASList = ManufactureMASList == null ? AppCache.ManufactureList : ManufactureMASList;
                    // The deferred Select captures count, so sno is assigned when the caller
                    // enumerates. The first pass numbers the rows 1, 2, 3, and a second pass over
                    // the same result continues at 4 instead of restarting.
                    var count = 1;
                    // In the format "dd/MM/yyyy", the slash is replaced by the current culture's
                    // date separator, so the date text depends on the culture of the thread that
                    // enumerates.
                    object1 = ManufactureMASList.Where(mas => mas.IsDeleted).Select(mas => new
                    {
                        
                        sno= count++,
                       id= mas.Id,
                       mas.Code,
                       mas.Name,
                       mas.IFSC,
                       mas.BranchId,
                       mas.HospitalId,
                        DateTimeZone= mas.CreatedAt.ToString("dd/MM/yyyy"),
                      mas.ContactPerson,
                      mas.Phone,
                       mas.IsActive
                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return object1;
        }

        /// <summary>
        /// Blocks deleting a manufacture that still has linked items. It counts cached items whose
        /// ManufatureId equals id and whose IsDeleted and IsActive flags are both true. Any such
        /// item makes it return "Item Master" without calling the data access layer; otherwise it
        /// returns the string form of ManufactureMASDBMgr.Delete's result. For example, two such
        /// items give count 2 and the message, while linked items that are all inactive let the
        /// delete go ahead.
        /// </summary>
        public string DeleteCustom(int id)
        {
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            
            bool blResult = false;
            List<ItemMASDTO> ObjItemMAS = null;
            string Msg = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Delete", () => id))
                {

                    // Items come from the cache key "ItemMAS", with AppCache.ItemMASList used only
                    // when the cache returns null.
                    ObjItemMAS = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ObjItemMAS = ObjItemMAS == null ? AppCache.ItemMASList : ObjItemMAS;
                    int count = (from IM in ObjItemMAS
                                 where IM.ManufatureId == id && IM.IsDeleted && IM.IsActive == true
                                 select IM.Id).Count();

                    // count > 0 is the only case that skips the data access call; a null item list
                    // from both sources throws ArgumentNullException in the query above instead.
                    if (count > 0)
                    {
                        Msg = "Item Master";
                    }
                    else
                    {
                        objManufactureMASDBMgr = new ManufactureMASDBMgr();
                        Msg = Convert.ToString(objManufactureMASDBMgr.Delete(id));
                        // After a delete, AppCache.ManufactureList is set to null and read back,
                        // matching the step after create and update.
                        obj = new AppCache(redisCacheURL);
                        AppCache.ManufactureList = null;
                        List<ManufactureMASDTO> Manufacture = AppCache.ManufactureList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return Msg;
        }
        /// <summary>
        /// Applies the same linked item check as DeleteCustom before calling
        /// ManufactureMASDBMgr.Active with the given Status. The check ignores Status, so both
        /// activating and deactivating a manufacture that has qualifying linked items return "Item
        /// Master". Otherwise it returns the string form of the Active result and clears
        /// AppCache.ManufactureList.
        /// </summary>
        public string Active(int id, bool Status)
        {
            ManufactureMASDBMgr objManufactureMASDBMgr = null;

            bool blResult = false;
            List<ItemMASDTO> ObjItemMAS = null;
            string Msg = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Delete", () => id))
                {

                    ObjItemMAS = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ObjItemMAS = ObjItemMAS == null ? AppCache.ItemMASList : ObjItemMAS;
                    int count = (from IM in ObjItemMAS
                                 where IM.ManufatureId == id && IM.IsDeleted && IM.IsActive == true
                                 select IM.Id).Count();

                    if (count > 0)
                    {
                        Msg = "Item Master";
                    }
                    else
                    {
                        objManufactureMASDBMgr = new ManufactureMASDBMgr();
                        Msg = Convert.ToString(objManufactureMASDBMgr.Active(id,Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ManufactureList = null;
                        List<ManufactureMASDTO> Manufacture = AppCache.ManufactureList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return Msg;
        }
        /// <summary>
        /// Validates and inserts without CreateCustom's duplicate name check or cache handling,
        /// then sets the new Id on the DTO and returns it.
        /// </summary>
        public int Create(ManufactureMASDTO objManufactureMAS)
        {
            string strCacheKey = "";
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Create", () => objManufactureMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureMASRules.IsValid(objManufactureMAS, out strErr))
                    {
                        objManufactureMASDBMgr =
                                    new ManufactureMASDBMgr();
                        objManufactureMAS.Id =
                                   objManufactureMASDBMgr.Create(objManufactureMAS);
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureMAS.Id;
        }

        /// <summary>
        /// Validates and updates without the duplicate check or cache handling, and returns the
        /// bool from ManufactureMASDBMgr.Update.
        /// </summary>
        public bool Update(ManufactureMASDTO objManufactureMAS)
        {
            string strCacheKey = "";
            bool blResult = false;
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Update", () => objManufactureMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureMASRules.IsValid(objManufactureMAS, out strErr))
                    {

                        objManufactureMASDBMgr =
                                    new ManufactureMASDBMgr();
                        blResult =
                                   objManufactureMASDBMgr.Update(objManufactureMAS);
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return blResult;
        }

        /// <summary>
        /// Reads one record directly from the data access manager. The manager is built before the
        /// try, so a failure in its constructor is not wrapped.
        /// </summary>
        public ManufactureMASDTO GetById(int id)
        {
            ManufactureMASDTO objManufactureMAS = null;
            ManufactureMASDBMgr objManufactureMASDBMgr = new ManufactureMASDBMgr();

            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: GetById", () => id))
                {
                    objManufactureMAS =
                                   objManufactureMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureMAS;
        }

        /// <summary>
        /// Reads the list through ManufactureMASDBMgr.List, with no cache lookup and without the
        /// IsDeleted filter that ListCustom applies.
        /// </summary>
        public List<ManufactureMASDTO> List()
        {
            List<ManufactureMASDTO> ManufactureMASList = null;
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: List", () => ManufactureMASList))
                {
                    eventype = audit.EventType;
                    objManufactureMASDBMgr =
                        new ManufactureMASDBMgr();
                    ManufactureMASList = new List<ManufactureMASDTO>();
                    ManufactureMASList =
                                   objManufactureMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return ManufactureMASList;
        }

        public bool Delete(int id)
        {
            ManufactureMASDBMgr objManufactureMASDBMgr = null;
            bool blResult = false;

            try
            {
                using (var audit = AuditScope.Create("ManufactureMAS: Delete", () => id))
                {

                    objManufactureMASDBMgr =
                        new ManufactureMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return blResult;
        }


    }
}

/*
 * Manages item configuration records, checking cached lists for duplicates and for dependent item
 * master rows before writing through ItemConfigurationDBMgr. The Custom methods and Active read
 * the ItemConfiguration or ItemMAS list from the cache service first and fall back to the static
 * AppCache list. They report business conflicts as status strings rather than exceptions, and
 * clear AppCache.ItemConfigurationList after a successful write. ListCustom joins cached
 * configurations with configuration types loaded from the database. The plain Create, Update,
 * GetById and List methods use the database only, and every method rewraps exceptions with the
 * same message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformBusiness.Business
{
    public class ItemConfigurationBL : IItemConfigurationBL
    {
        /// <summary>
        /// Static, so all instances share one CacheService, and each construction replaces it for
        /// every caller.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Static AppCache, recreated by the Custom methods and Active before they read or clear
        /// the static AppCache lists.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Connection string from DataFactory, used for the CacheService and for each AppCache
        /// created here.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();

        public ItemConfigurationBL()
        {
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when a matching record exists, otherwise the text of the Id returned
        /// by the data manager's Create; failed validation throws instead. The duplicate check
        /// looks only at the cached list as it stands at the time of the call.
        /// </summary>
        public string CreateCustom(CoreDomain.ItemConfigurationDTO objItemConfiguration)
        {
            string methodFlag = null;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objItemConfigurationDBMgr = null;
            List<CoreDomain.ItemConfigurationDTO> ItemConfigurationList = null;
            string IDStatus = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Create", () => objItemConfiguration))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.ItemConfigurationRules.IsValid(objItemConfiguration, out outMessage))
                    {

                        // Cache service copy first; a null result switches to the static AppCache
                        // list on the line below the AppCache construction.
                        ItemConfigurationList = cache.GetData<List<CoreDomain.ItemConfigurationDTO>>("ItemConfiguration");
                        obj = new AppCache(redisCacheURL);
                        ItemConfigurationList = ItemConfigurationList == null ? AppCache.ItemConfigurationList : ItemConfigurationList;
                        // A record counts as a duplicate when ICTypeId and HospitalId are equal
                        // and Name matches ignoring case via ToLower. Example: cached {ICTypeId 3,
                        // Name "Box", HospitalId 1} against incoming {3, "BOX", 1} gives a count
                        // of 1, so nothing is inserted. ICTypeId is compared first, so a cached
                        // Name is lowered only for records of the same type; a null Name there or
                        // on the incoming DTO throws and reaches the caller wrapped.
                        var itemrecords = ItemConfigurationList.Where(IC => IC.ICTypeId == objItemConfiguration.ICTypeId && IC.Name.ToLower() == objItemConfiguration.Name.ToLower() && IC.HospitalId == objItemConfiguration.HospitalId).Select(IC => IC.Id).Count();
                        if (itemrecords > 0)
                        {
                            // A status string rather than an exception, so callers must compare
                            // the return value to tell a conflict from an Id.
                            IDStatus = "Already";
                        }
                        else
                        {
                            objItemConfigurationDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                            // Convert.ToString turns the Id returned by Create into its text, for
                            // example 42 becomes "42".
                            IDStatus = Convert.ToString(objItemConfigurationDBMgr.Create(objItemConfiguration));
                            obj = new AppCache(redisCacheURL);
                            // Cleared only after the insert returns, so an insert that throws
                            // leaves the shared list as it was.
                            AppCache.ItemConfigurationList = null;
                            var List = AppCache.ItemConfigurationList;
                        }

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
            return IDStatus;
        }

        /// <summary>
        /// Like CreateCustom, but the duplicate check skips the record's own Id, so re-saving a
        /// record under its current name is not reported as "Already". On success it returns the
        /// boolean Update result as text, "True" or "False".
        /// </summary>
        public string UpdateCustom(CoreDomain.ItemConfigurationDTO objItemConfiguration)
        {

            string methodName = null;
            bool result = false;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objItemConfigurationDBMgr = null;
            List<CoreDomain.ItemConfigurationDTO> ItemConfigurationList = null;
            string IDStatus = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Update", () => objItemConfiguration))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.ItemConfigurationRules.IsValid(objItemConfiguration, out outMessage))
                    {
                        ItemConfigurationList = cache.GetData<List<CoreDomain.ItemConfigurationDTO>>("ItemConfiguration");
                        obj = new AppCache(redisCacheURL);
                        ItemConfigurationList = ItemConfigurationList == null ? AppCache.ItemConfigurationList : ItemConfigurationList;
                        // Example: editing Id 7 from "Box" to "box" ignores record 7 itself. A
                        // different record, Id 9, with the same type, hospital and lowered name
                        // still gives a count of 1.
                        var itemrecords = ItemConfigurationList.Where(IC => IC.Id != objItemConfiguration.Id && IC.ICTypeId == objItemConfiguration.ICTypeId && IC.Name.ToLower() == objItemConfiguration.Name.ToLower() && IC.HospitalId == objItemConfiguration.HospitalId).Select(IC => IC.Id).Count();
                        if (itemrecords > 0)
                        {
                            IDStatus = "Already";
                        }
                        else
                        {
                            objItemConfigurationDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();

                            IDStatus = Convert.ToString(objItemConfigurationDBMgr.Update(objItemConfiguration));
                            obj = new AppCache(redisCacheURL);
                            // The list is cleared even when Update returns false, as long as it
                            // did not throw.
                            AppCache.ItemConfigurationList = null;
                            var List = AppCache.ItemConfigurationList;
                        }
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
            return IDStatus;
        }

        /// <summary>
        /// Returns anonymous objects that pair each cached configuration with its type's Type text,
        /// highest Id first. The inner join on ICTypeId equal to type Id leaves out configurations
        /// whose type is not in the type list. Join and OrderByDescending are deferred and run only
        /// when the caller enumerates the result, outside this try block and audit scope, so errors
        /// raised then are not wrapped here.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<CoreDomain.ItemConfigurationDTO> ItemConfigurationList = null;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objItemConfigurationDBMgr = null;
            List<CoreDomain.ItemConfigurationTypeDTO> ItemConfigurationTypeList = null;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationTypeDBMgr objItemConfigurationTypeDBMgr = null;
            IEnumerable<object> data = null;
            string methodName = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: List", () => ItemConfigurationList))
                {

                    methodName = auditScope.EventType;
                    // The configuration list comes from the cache service or AppCache, while the
                    // type list is loaded from the database on every call.
                    ItemConfigurationList = cache.GetData<List<CoreDomain.ItemConfigurationDTO>>("ItemConfiguration");
                    obj = new AppCache(redisCacheURL);
                    objItemConfigurationTypeDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationTypeDBMgr();
                    ItemConfigurationTypeList = new List<CoreDomain.ItemConfigurationTypeDTO>();
                    ItemConfigurationTypeList = objItemConfigurationTypeDBMgr.List();
                    ItemConfigurationList = ItemConfigurationList == null ? AppCache.ItemConfigurationList : ItemConfigurationList;

                    data = ItemConfigurationList.Join(ItemConfigurationTypeList,
                         IC => IC.ICTypeId,
                         ICT => ICT.Id,
                     (IC, ICT) => new
                     {
                         IC.Id,
                         IC.ICTypeId,
                         ICT.Type,
                         IC.Name,
                         IC.Description,
                         IC.IsActive,
                         IC.IsDeleted,
                         IC.HospitalId,
                     }
                     ).OrderByDescending(item => item.Id);

                }
            }
            catch (System.Exception FactoryBLBLL)
            {
                throw new System.Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return data;

        }
        /// <summary>
        /// Refuses the delete and returns "Item Master" when any cached item master row uses id as
        /// its OrderUnitId or UnitId and has both IsDeleted and IsActive true. Otherwise it returns
        /// the data manager's Delete result as text and clears AppCache.ItemConfigurationList.
        /// </summary>
        public string DeleteCustom(int id)
        {
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objItemConfigurationDBMgr = null;
            List<CoreDomain.ItemMASDTO> ItemMASList = null;
            bool result = false;
            string IDStatus = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Delete", () => id))
                {
                    ItemMASList = cache.GetData<List<CoreDomain.ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    // Example: an ItemMAS row with UnitId 5, IsDeleted true and IsActive true
                    // blocks DeleteCustom(5), while the same row with IsActive false is not
                    // counted.
                    var itemrecords = ItemMASList.Where(IM => (IM.OrderUnitId == id || IM.UnitId == id) && IM.IsDeleted && IM.IsActive).Select(IM => IM.Id).Count();
                    if (itemrecords > 0)
                    {
                        IDStatus = "Item Master";

                    }
                    else
                    {
                        objItemConfigurationDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                        IDStatus = Convert.ToString(objItemConfigurationDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ItemConfigurationList = null;
                        var List = AppCache.ItemConfigurationList;
                    }
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return IDStatus;
        }

        /// <summary>
        /// Applies the same item master check as DeleteCustom before calling the data manager's
        /// Active with the requested Status, so a blocked id returns "Item Master" for both
        /// activating and deactivating. Audit entries for this method carry the event type
        /// "ItemConfiguration: Delete".
        /// </summary>
        public string Active(int id, bool Status)
        {
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objItemConfigurationDBMgr = null;
            List<CoreDomain.ItemMASDTO> ItemMASList = null;
            bool result = false;
            string IDStatus = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Delete", () => id))
                {
                    ItemMASList = cache.GetData<List<CoreDomain.ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    var itemrecords = ItemMASList.Where(IM => (IM.OrderUnitId == id || IM.UnitId == id) && IM.IsDeleted && IM.IsActive).Select(IM => IM.Id).Count();
                    if (itemrecords > 0)
                    {
                        IDStatus = "Item Master";

                    }
                    else
                    {
                        objItemConfigurationDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                        // The result of Active is returned as text, and the shared configuration
                        // list is cleared only after Active returns without throwing.
                        IDStatus = Convert.ToString(objItemConfigurationDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ItemConfigurationList = null;
                        var List = AppCache.ItemConfigurationList;
                    }
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return IDStatus;
        }

        /// <summary>
        /// Database-only insert after validation, with no duplicate check and no change to the
        /// cached lists. It returns the new Id, which is also written onto the passed DTO.
        /// </summary>
        public int Create(CoreDomain.ItemConfigurationDTO objUnitConversion)
        {
            string methodFlag = null;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objUnitConversionDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Create", () => objUnitConversion))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.ItemConfigurationRules.IsValid(objUnitConversion, out outMessage))
                    {
                        objUnitConversionDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                        objUnitConversion.Id = objUnitConversionDBMgr.Create(objUnitConversion);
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
            return objUnitConversion.Id;
        }
        /// <summary>
        /// Database-only update after validation; unlike UpdateCustom it neither checks for
        /// duplicate names nor clears AppCache.ItemConfigurationList.
        /// </summary>
        public bool Update(CoreDomain.ItemConfigurationDTO objUnitConversion)
        {

            string methodName = null;
            bool result = false;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objUnitConversionDBMgr = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: Update", () => objUnitConversion))
                {

                    string outMessage = string.Empty;
                    if (CoreRules.ItemConfigurationRules.IsValid(objUnitConversion, out outMessage))
                    {
                        objUnitConversionDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                        result = objUnitConversionDBMgr.Update(objUnitConversion);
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
        /// Reads one configuration straight from the database, without any cache service or
        /// AppCache lookup.
        /// </summary>
        public CoreDomain.ItemConfigurationDTO GetById(int id)
        {
            CoreDomain.ItemConfigurationDTO ItemConfiguration = null;

            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr ItemConfigurationDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: GetById", () => id))
                {
                    ItemConfiguration = ItemConfigurationDBMgr.GetByID(id);
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return ItemConfiguration;
        }

        /// <summary>
        /// Returns the database list as the data manager gives it, without the type join or
        /// ordering that ListCustom applies.
        /// </summary>
        public List<CoreDomain.ItemConfigurationDTO> List()
        {
            List<CoreDomain.ItemConfigurationDTO> UnitConversionList = null;
            PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr objUnitConversionDBMgr = null;
            string methodName = null;
            try
            {
                using (var auditScope = Audit.Core.AuditScope.Create("ItemConfiguration: List", () => UnitConversionList))
                {

                    methodName = auditScope.EventType;
                    objUnitConversionDBMgr = new PlatformDataAccess.DataAccessMgr.ItemConfigurationDBMgr();
                    UnitConversionList = new List<CoreDomain.ItemConfigurationDTO>();
                    UnitConversionList = objUnitConversionDBMgr.List();
                }
            }
            catch (Exception FactoryBLBLL)
            {
                throw new Exception(FactoryBLBLL.Message, FactoryBLBLL);
            }
            return UnitConversionList;
        }
    }
}

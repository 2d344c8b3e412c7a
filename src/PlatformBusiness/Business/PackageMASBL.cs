/*
 * Manages package master records in two separate ways: through the local database via
 * PackageItemMASDBMgr, and through an external HMS service. The local methods validate input and
 * wrap each call in an Audit.NET scope. After create, update, delete and activate, they work with
 * AppCache's static package list. The HMS methods find the hospital's connection in the cached
 * organization config list, post a JSON body to the Service_Master/ServiceMaster endpoint, and
 * return the data property of the reply. All methods share the static cache and AppCache fields,
 * plus instance fields that each HMS call overwrites, and every method rethrows failures wrapped
 * in a plain Exception.
 */
using CoreDomain;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlatformBase;
using DataAccessMgr = PlatformDataAccess.DataAccessMgr;
using GarvenorOnePlatform;
using System;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;
using System.Net.Sockets;
using StackExchange.Redis;

namespace PlatformBusiness.Business
{
    public class PackageMASBL : IPackageMASBL
    {
        /// <summary>
        /// Sends every HMS request. Its out parameters land in the statusCode and exceptionMessage
        /// fields, which each call overwrites, so those fields only reflect the latest request.
        /// </summary>
        private WebClient<string> objweb = new WebClient<string>();
        private object result;
        private int statusCode;
        private string exceptionMessage = "";
        private string dataresult = "";
        /// <summary>
        /// Holds the anonymous request body built just before each HMS call; being an instance
        /// field, it is replaced on every call.
        /// </summary>
        private dynamic json;
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        string AuthToken = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthToken"];
        string galritoAuthToken = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthToken"];
        /// <summary>
        /// Module id read from configuration as a string and converted with Convert.ToInt32 in each
        /// organization filter. A missing setting gives null, which Convert.ToInt32 turns into 0,
        /// so only configs with ModuleId 0 would then match.
        /// </summary>
        string AppModuleId = PlatformBaseLibrary.DataFactory.GetConfiguration()["ModuleId"];
        /// <summary>
        /// Static, so every PackageMASBL instance shares one CacheService; the constructor replaces
        /// it each time an instance is created.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static AppCache instance, reassigned by the methods before they use AppCache's static
        /// lists.
        /// </summary>
        public static AppCache obj;

        public PackageMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        public PackageItemMASDTO CreateCustom(PackageItemMASDTO objPackageMAS)
        {
            PackageItemMASDTO res = null;
            try
            {
                using (AuditScope.Create("PackageItemMAS: Create", () => objPackageMAS))
                {
                    string message = string.Empty;
                    // Validation runs before any database work. On failure the rule's message
                    // becomes the exception text, and the outer catch keeps that message when it
                    // rewraps it.
                    if (CoreRules.PackageMASRules.IsValid(objPackageMAS, out message))
                    {

                        List<PackageItemMASDTO> PackageMASList = cache.GetData<List<PackageItemMASDTO>>("PackageItemMAS");
                        DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = new DataAccessMgr.PackageItemMASDBMgr();
                        // The record returned by the data layer is what this method returns;
                        // AppCache is then constructed and its static package list read.
                        res = dataAccessMgr.Create(objPackageMAS);
                        obj = new AppCache(redisCacheURL);
                        PackageMASList = AppCache.PackageItemList;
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
            return res;
        }

        public object CreateHMSPackageMAS(PackageItemMASDTO objPackageMAS)
        {
            object result = null;
            try
            {

                // Picks the HMS connection for this hospital from the cached organization configs,
                // keeping entries whose OrganizationId equals HospitalId and whose ModuleId equals
                // the configured module. Example: HospitalId 12 with a ModuleId setting of "3"
                // keeps configs with OrganizationId 12 and ModuleId 3.
                List<OrganizationConfigDTO> _connectDTO = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                _connectDTO = _connectDTO.Where(x => x.OrganizationId == objPackageMAS.HospitalId
                         && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string url = "Service_Master/ServiceMaster";
                // Numeric fields go through Convert, so a null BaseAmountType, RangeMin, RangeMax
                // or BaseAmount is sent as 0. UpdateHMSPackageMAS posts the same field set, and
                // only sActionType differs.
                json = new
                {
                    PackageCategory = objPackageMAS.PackageCategory,
                    intHospitalId = objPackageMAS.HospitalId,
                    intBranchId = objPackageMAS.BranchId,
                    intMasterCategoryId = objPackageMAS.MasterCategoryId,
                    sActionType = "IPM",
                    intMasterSubCategoryId = objPackageMAS.MasterSubCategoryId,
                    intMasterDepartmentId = objPackageMAS.MasterDepartmentId,
                    intSubDepartmentId = objPackageMAS.SubDepartmentId,
                    sPackageName = objPackageMAS.PackageName,
                    intAppId = 5,
                    IntBaseAmountType = Convert.ToInt32(objPackageMAS.BaseAmountType),
                    dcRangeMin = Convert.ToDecimal(objPackageMAS.RangeMin),
                    dcRangeMax = Convert.ToDecimal(objPackageMAS.RangeMax),
                    dcBaseAmount = Convert.ToDecimal(objPackageMAS.BaseAmount),
                    intCurrencyId = 2,
                    sRemarks = objPackageMAS.Remarks,
                    sPackageImageURL = objPackageMAS.PackageImageUrl,
                    BIsSurgical = objPackageMAS.IsSurgical,
                    BIsActive = objPackageMAS.IsActivate,
                    sDisplayName = objPackageMAS.DisplayName,
                    intPackageMasterId = objPackageMAS.Id,
                    intStoreId = objPackageMAS.StoreId
                };
                // Only the first matching config is used; if nothing matched, indexing [0] throws
                // and the catch rewraps it. The reply arrives in the local result, which shadows
                // the field of the same name.
                objweb.CreateHMS(_connectDTO[0].HmsApiUrl, url, _connectDTO[0].HmsAuthToken, json, out result, out statusCode, out exceptionMessage);
                // The reply must be a JSON string: a non-string result fails the cast and
                // malformed text fails Parse, and both are rewrapped below. The returned token is
                // the reply's data property, or null when it has none.
                JObject o = JObject.Parse((string)result);
                return o["data"];

            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception with the same message and the original as inner
                // exception. Callers cannot catch by the specific type, but they can reach it
                // through InnerException; every method here follows this pattern.
                throw new Exception(ex.Message, ex);
            }
        }
        public PackageItemMASDTO UpdateCustom(PackageItemMASDTO objPackageMAS)
        {
            PackageItemMASDTO result = null;
            bool v;
            try
            {
                using (AuditScope.Create("PackageItemMAS: Update", () => objPackageMAS))
                {
                    string message = string.Empty;
                    if (CoreRules.PackageMASRules.IsValid(objPackageMAS, out message))
                    {

                        List<PackageItemMASDTO> PackageMASList = cache.GetData<List<PackageItemMASDTO>>("PackageItemMAS");
                        DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = new DataAccessMgr.PackageItemMASDBMgr();
                        // Persists the changes and returns the data layer's result; the validation
                        // above uses the same rules as creation.
                        result = dataAccessMgr.Update(objPackageMAS);
                        obj = new AppCache(redisCacheURL);
                        // After the write, the static package list on AppCache is set to null and
                        // read straight back; DeleteCustom and Active repeat this after their own
                        // writes.
                        AppCache.PackageItemList = null;
                        var package = AppCache.PackageItemList;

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
        public object UpdateHMSPackageMAS(PackageItemMASDTO objPackageMAS)
        {
            object result = null;
            try
            {
                List<OrganizationConfigDTO> _connectDTO = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                _connectDTO = _connectDTO.Where(x => x.OrganizationId == objPackageMAS.HospitalId
                         && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string url = "Service_Master/ServiceMaster";
                // Same body as CreateHMSPackageMAS except the action type, so any field change
                // must be made in both places.
                json = new
                {
                    PackageCategory = objPackageMAS.PackageCategory,
                    intHospitalId = objPackageMAS.HospitalId,
                    intBranchId = objPackageMAS.BranchId,
                    intMasterCategoryId = objPackageMAS.MasterCategoryId,
                    sActionType = "UPM",
                    intMasterSubCategoryId = objPackageMAS.MasterSubCategoryId,
                    intMasterDepartmentId = objPackageMAS.MasterDepartmentId,
                    intSubDepartmentId = objPackageMAS.SubDepartmentId,
                    sPackageName = objPackageMAS.PackageName,
                    intAppId = 5,
                    IntBaseAmountType = Convert.ToInt32(objPackageMAS.BaseAmountType),
                    dcRangeMin = Convert.ToDecimal(objPackageMAS.RangeMin),
                    dcRangeMax = Convert.ToDecimal(objPackageMAS.RangeMax),
                    dcBaseAmount = Convert.ToDecimal(objPackageMAS.BaseAmount),
                    intCurrencyId = 2,
                    sRemarks = objPackageMAS.Remarks,
                    sPackageImageURL = objPackageMAS.PackageImageUrl,
                    BIsSurgical = objPackageMAS.IsSurgical,
                    BIsActive = objPackageMAS.IsActivate,
                    sDisplayName = objPackageMAS.DisplayName,
                    intPackageMasterId = objPackageMAS.Id,
                    intStoreId = objPackageMAS.StoreId
                };
                // Same lookup and posting path as the create call, including the choice of the
                // first config and the return of the data property.
                objweb.CreateHMS(_connectDTO[0].HmsApiUrl, url, _connectDTO[0].HmsAuthToken, json, out result, out statusCode, out exceptionMessage);
                JObject o = JObject.Parse((string)result);
                return o["data"];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        public PackageItemMASDTO GetByIdCustom(int Id)
        {
            PackageItemMASDTO item = null;
            // The data manager is created outside the try, so a failure while constructing it
            // propagates without being rewrapped.
            DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = new DataAccessMgr.PackageItemMASDBMgr();
            try
            {
                using (AuditScope.Create("PackageItemMAS: GetById", () => Id))
                {
                    // Whatever GetByID returns, including null, is passed back unchanged.
                    item = dataAccessMgr.GetByID(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return item;
        }

        public List<PackageItemMASDTO> ListCustom()
        {
            List<PackageItemMASDTO> PackageItemMASList = null;
            DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = null;
            String auditId = null;
            try
            {
                // The audit target lambda captures the local list. Audit.NET reads it when the
                // scope is created, while it is still null, and again when the scope is disposed,
                // after it has been filled.
                using (var scope = AuditScope.Create("PackageItemMAS: List", () => PackageItemMASList))
                {
                    // Receives the scope's event type, the "PackageItemMAS: List" string passed
                    // above.
                    auditId = scope.EventType;
                    obj = new AppCache(redisCacheURL);
                    // The list starts null and nothing sets it before this line, so the result
                    // always comes from AppCache.PackageItemList.
                    PackageItemMASList = PackageItemMASList == null ? AppCache.PackageItemList : PackageItemMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return PackageItemMASList;
        }


        public string DeleteCustom(int id)
        {
            DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = null;
            bool v;
            string res = null;
            try
            {
                using (AuditScope.Create("PackageItemMAS: Delete", () => id))
                {
                    // Reads the item list from the cache under the key ItemMAS and falls back to
                    // AppCache.ItemMASList only when the cache yields null.
                    List<ItemMASDTO> ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    dataAccessMgr = new DataAccessMgr.PackageItemMASDBMgr();
                    // Whatever the data layer's Delete returns is turned into text with
                    // Convert.ToString; a null result becomes an empty string.
                    res = Convert.ToString(dataAccessMgr.Delete(id));
                    obj = new AppCache(redisCacheURL);
                    AppCache.PackageItemList = null;
                    var x = AppCache.PackageItemList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return res;
        }
        public object HMSDelete(int PackageId, int HospitalId)
        {
            object result = null;
            try
            {
                List<OrganizationConfigDTO> _connectDTO = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                _connectDTO = _connectDTO.Where(x => x.OrganizationId == HospitalId
                         && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string url = "Service_Master/ServiceMaster";
                // Delete sends only the action type and the package id. HospitalId is not part of
                // the body and serves only to pick the connection.
                json = new
                {
                    sActionType = "DPM",
                    intPackageMasterId = PackageId,


                };
                objweb.CreateHMS(_connectDTO[0].HmsApiUrl, url, _connectDTO[0].HmsAuthToken, json, out result, out statusCode, out exceptionMessage);
                JObject o = JObject.Parse((string)result);
                return o["data"];

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        public string Active(int id, bool Status)
        {
            DataAccessMgr.PackageItemMASDBMgr dataAccessMgr = null;
            bool v;
            string res = null;
            try
            {
                using (AuditScope.Create("PackageItemMAS: Delete", () => id))
                {
                    List<ItemMASDTO> ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    dataAccessMgr = new DataAccessMgr.PackageItemMASDBMgr();
                    // Same flow as DeleteCustom, except that the data layer's Active call also
                    // takes the status flag; the outcome is again returned as text.
                    res = Convert.ToString(dataAccessMgr.Active(id, Status));
                    obj = new AppCache(redisCacheURL);
                    AppCache.PackageItemList = null;
                    var x = AppCache.PackageItemList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return res;
        }
        public object HMSActive(int PackageId, bool Status, int HospitalId)
        {
            object result = null;
            try
            {
                List<OrganizationConfigDTO> _connectDTO = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                _connectDTO = _connectDTO.Where(x => x.OrganizationId == HospitalId
                         && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string url = "Service_Master/ServiceMaster";
                // Status is sent as an integer: true becomes 1 and false becomes 0.
                json = new
                {
                    sActionType = "APM",
                    intPackageMasterId = PackageId,
                    IntStatus = Status == true ? 1 : 0

                };
                // Same connection choice, first-config indexing and data-property reply handling
                // as the other HMS calls.
                objweb.CreateHMS(_connectDTO[0].HmsApiUrl, url, _connectDTO[0].HmsAuthToken, json, out result, out statusCode, out exceptionMessage);
                JObject o = JObject.Parse((string)result);
                return o["data"];

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
    }
}

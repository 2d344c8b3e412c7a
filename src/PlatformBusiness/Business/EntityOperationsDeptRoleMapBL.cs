/*
 * Fetches a role's entity-operation rights for a module from the organization's authorization API
 * and keeps a combined rights list for all roles in a shared cache, which CheckMenuRights then
 * filters without any remote call. CheckMenuRights reads only the cached
 * "EntityOperationsDeptRoleMap" entry, so a role's rights are found there only after a fetch has
 * stored them. The cache service sits in a static field that each constructor call replaces. Both
 * methods run inside an audit scope and rethrow failures wrapped in a new Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataAccess.DataAccessMgr;
using System.Transactions;
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformBaseLibrary;
using PlatformBase;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Hosting;
using System.Collections;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Declare the business methods for the EntityOperationsDeptRoleMapBL
    /// </summary>
    public class EntityOperationsDeptRoleMapBL : IEntityOperationsDeptRoleMapBL
    {
        // BL cache
        public static GarvenorOnePlatform.CacheService cache;
        public static AppCache obj;
        private object result;
        private string AppModuleId = PlatformBaseLibrary.DataFactory.GetConfiguration()["ModuleId"];
        private PlatformBase.WebClient<string> objweb = new PlatformBase.WebClient<string>();
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public EntityOperationsDeptRoleMapBL()
        {
            // Overwrites the static service shared by all instances, including the one
            // CheckMenuRights reads from.
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }

        public List<EntityOperationsDeptRoleMapDTOCustom> GetRightsByRoleIdModuleId(int RoleId, int ModuleId, int OrganizationId)
        {
            List<EntityOperationsDeptRoleMapDTOCustom> AllResultsLists = null;
            List<EntityOperationsDeptRoleMapDTOCustom> resultsLists = null;
            List<EntityOperationsDeptRoleMapDTOCustom> EntityOperationsDeptRoleMapList = null;

            string eventType;
            object weblist = null;
            int totalcount = 0;
            string strerrormsg = "";
            string jsonstring = null;
            List<OrganizationConfigDTO> orgresult = null;
            
            try
            {
                using (var auditScope = AuditScope.Create("EntityOperationsDeptRoleMap: List", () => EntityOperationsDeptRoleMapList))
                {
                    eventType = auditScope.EventType;
                    orgresult = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                    // The configuration is chosen by organization and by this application's
                    // configured module id, not by the ModuleId argument.
                    orgresult = orgresult.Where(x => x.OrganizationId == OrganizationId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();
                    // The ModuleId argument is used only here, as a query parameter to the remote
                    // API.
                    string strpath = "EntityOperationsDeptRoleMap/GetRightsByRoleIdModuleId?RoleId=" + RoleId + "&ModuleId=" + ModuleId; ;
                    objweb.List(orgresult[0].AuthorizationApiUrl, strpath, out weblist, out totalcount, out strerrormsg);
                    // The reply is a JSON string literal wrapping JSON text; deserializing it once
                    // yields that text for parsing below.
                    jsonstring = (string)JsonConvert.DeserializeObject((string)weblist);
                    JObject job = JObject.Parse(jsonstring);
                    List<EntityOperationsDeptRoleMapDTOCustom> roleView = job["result"].ToObject<List<EntityOperationsDeptRoleMapDTOCustom>>();
                    AllResultsLists = roleView;
                    if (AllResultsLists != null)
                    {
                        // Merges the fresh rows into the combined list already cached for all
                        // roles.
                        resultsLists = cache.GetData<List<EntityOperationsDeptRoleMapDTOCustom>>("EntityOperationsDeptRoleMap");
                        if (resultsLists != null)
                        {
                            // Removes every cached row for this role, whatever its module, so for
                            // example fetching role 5 drops all older role-5 rows while rows for
                            // role 2 stay.
                            resultsLists.RemoveAll(item => item.RoleId == RoleId);
                            // Other roles' rows are appended after the freshly fetched ones, so
                            // the stored list begins with this role's new rights.
                            AllResultsLists.AddRange(resultsLists);
                        }
                        // The merged list replaces the cache entry for one day; an empty fetch
                        // still replaces this role's cached rows with none.
                        cache.SetData("EntityOperationsDeptRoleMap", AllResultsLists, DateTimeOffset.Now.AddDays(1));
                    }
                    return AllResultsLists;
                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
        }

        public IEnumerable<object> CheckMenuRights(int EntityId, int RoleId)
        {
            List<EntityOperationsDeptRoleMapDTOCustom> EntityOperationsDeptRoleMapList = null;

            string eventType;
            IEnumerable<object> resultLists = null;
            try
            {
                using (var auditScope = AuditScope.Create("EntityOperationsDeptRoleMap: List", () => EntityOperationsDeptRoleMapList))
                {
                    eventType = auditScope.EventType;
                    EntityOperationsDeptRoleMapList = cache.GetData<List<EntityOperationsDeptRoleMapDTOCustom>>("EntityOperationsDeptRoleMap");
                    // Where is deferred: the filter runs only when the caller enumerates the
                    // result, after this method has returned and outside the audit scope and try.
                    resultLists = EntityOperationsDeptRoleMapList.Where(e => e.EntityID == EntityId && e.RoleId == RoleId);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            // The typed rows are returned as IEnumerable<object> through interface covariance; no
            // copy is made.
            return resultLists;
        }
    }
}

/*
 * Issues numbered codes from code templates, records sessions in a shared cache and fetches master
 * data from two remote services. Organization, branch, department, sub-department, user and
 * organization-config lists come from the authorize service, and each is written into a
 * CacheService, built from the cache connection string, for one day. Patient, department and
 * category lookups go to a per-organization HMS endpoint whose URL and token are read from the
 * cached organization config, so OrganizationConfigList must have filled that entry before those
 * lookups can find a config. The cache handle and the AppCache reference are static, so every
 * CommonBL shares them and each constructor replaces the cache. Most failures are rethrown as a
 * plain Exception wrapping the original, while the session and code methods return the strings
 * "true" or "false" instead.
 */
using Audit.Core;
using CoreDomain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using GarvenorOnePlatform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlatformBase;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformBusiness.Business
{
    public class CommonBL: ICommonBL
    {
        private object result;
        private int statusCode;
        private string exceptionMessage = "";
        /// <summary>
        /// Request body for the HMS calls; each HMS method overwrites it right before CreateHMS, so
        /// it holds the last body this instance sent.
        /// </summary>
        private dynamic json;
        private string dataresult = "";
        /// <summary>
        /// Static, so all instances share one CacheService and one AppCache reference; the
        /// constructor and several methods reassign them.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj ;

        WebClient<string> objweb = new WebClient<string>();
        /// <summary>
        /// Field initializers run before the constructor body, so redisCacheURL is already loaded
        /// when the constructor builds the cache.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        string AuthToken = DataFactory.GetConfiguration()["AppSettings:AuthToken"];
        string baseUrlAuthorize = DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];

        /// <summary>
        /// Kept as text and converted with Convert.ToInt32 at each use: a missing key gives null,
        /// which converts to 0, while non-numeric text throws FormatException inside the caller's
        /// try.
        /// </summary>
        string AppModuleId = DataFactory.GetConfiguration()["ModuleId"];
         public CommonBL()
        {
            // Each new instance replaces the shared static cache, so a CommonBL created later
            // changes the cache that earlier instances use.
            cache = new CacheService(redisCacheURL);
        }
        #region Session
        /// <summary>
        /// Wraps the given session in a one-element list and assigns it to the static
        /// AppCache.SessionList; returns "true" on success and "false" if building AppCache or the
        /// assignment throws, so callers compare strings rather than catch exceptions.
        /// </summary>
        public string SessionStorage(SessionDTO sessionDTO)
        {
            string result = null;

            try
            {
                SessionDTO session = sessionDTO;

                obj = new AppCache(redisCacheURL);

                List<SessionDTO> sessionMaster = new List<SessionDTO>();

                sessionMaster.Add(session);

                AppCache.SessionList = sessionMaster;
                List<SessionDTO> Ses = AppCache.SessionList;
                return result = "true";
            }
            catch (Exception ex)
            {
                return result = "false";
            }
        }
        /// <summary>
        /// Reads AppCache.Logut and then returns "true" whatever it held; any exception from
        /// building AppCache or that read turns into "false".
        /// </summary>
        public string LogoutSession(string key)
        {
            string result = null;
            try
            {
                obj = new AppCache(redisCacheURL);

                result = AppCache.Logut;

                return result = "true";
            }
            catch (Exception ex)
            {
                return result = "false";
            }
        }
        #endregion
        #region CodeTemplate

        /// <summary>
        /// Inserts each template through CodeDBMgr inside one audit scope, writes the generated id
        /// back into its DTO and returns the id of the last item. Example: three items that receive
        /// ids 10, 11 and 12 return 12; an empty list skips the loop and returns -1. A null list
        /// throws in the foreach and comes out as a wrapped Exception.
        /// </summary>
        public int CreateCodeTemplate(List<CreateCodeTemplateDTO> objCreateCodeTemplates)
        {

            string result = null;
            CodeDBMgr codeDBMgr = null;
            List<CodeTemplateListDTO> clist = null;

            try
            {
                // The lambda captures the list itself, so any evaluation of the audit target after
                // the loop sees the ids assigned there.
                using (AuditScope auditScope = AuditScope.Create("CodeTemplates: Create", () => objCreateCodeTemplates))
                {
                    foreach (CreateCodeTemplateDTO selectedItem in objCreateCodeTemplates)
                    {
                        // Items are inserted one at a time, so if one fails, the DTOs before it
                        // keep their assigned ids and the method throws without returning any id.
                        codeDBMgr = new CodeDBMgr();
                        selectedItem.Id = codeDBMgr.CreateCodeTemplate(selectedItem);
                    }
                    obj = new AppCache(redisCacheURL);
                    // Clears the static AppCache.CodeTemplateList after the inserts and reads it
                    // back at once; GetCodeTemplateList falls back to this property when the cache
                    // entry is null.
                    AppCache.CodeTemplateList = null;
                    List<CodeTemplateListDTO> Ses = AppCache.CodeTemplateList;
               
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            // Reached only when no exception occurred, because the catch above rethrows.
            if (objCreateCodeTemplates.Count > 0)
            {
                return objCreateCodeTemplates[objCreateCodeTemplates.Count - 1].Id;
            }
            else
            {
                return -1;
            }

        }

        /// <summary>
        /// Returns the code text produced by CodeDBMgr.GetCode for the entity, hospital and branch;
        /// any failure yields the string "false", which a caller has to tell apart from a real
        /// code.
        /// </summary>
        public string GetCode(int EntityId, int HospitalId, int BranchId)
        {
            string result = null;
            CodeDBMgr codeDBMgr = null;
            string Prefix = null;
            int CurrentValue = 0;
            string TypeName = "";
            string suffix = "";

            try
            {
                codeDBMgr = new CodeDBMgr();
                result = codeDBMgr.GetCode(EntityId, HospitalId, BranchId);
            }
            catch (Exception ex)
            {

                return result = "false";
            }
            return result;
        }

        /// <summary>
        /// Returns the code templates for one branch of an organization, joined with the module's
        /// active entities, and falls back to the shared templates stored with BranchId 0 and
        /// HospitalId 0 when the branch has none of its own.
        /// </summary>
        public IEnumerable<object> GetCodeTemplateList(int BranchId, int OrganizationId)
        {
            string result = null;
            List<CodeTemplateListDTO> CodeTemplateList = null;
            List<EntityMasterDTO> elist = null;
            IEnumerable<object> res = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("CodeTemplate: List", () => CodeTemplateList))
                {
                    result = auditScope.EventType;
                    // The CodeTemplateList entry in the cache service is tried first, and
                    // AppCache.CodeTemplateList is used only when that yields null; if both are
                    // null, the Count below throws ArgumentNullException, which is rethrown
                    // wrapped.
                    CodeTemplateList = cache.GetData<List<CodeTemplateListDTO>>("CodeTemplateList");
                    obj = new AppCache(redisCacheURL);
                    CodeTemplateList = (CodeTemplateList == null) ? AppCache.CodeTemplateList : CodeTemplateList;
                    EntityMasterBL entityMasterBL = new EntityMasterBL();
                    // Entities come from EntityMasterBL for the configured module and
                    // organization; the join drops templates whose entity is missing from this
                    // list or inactive.
                    elist = entityMasterBL.GetEntityByModuleId(Convert.ToInt32(AppModuleId), OrganizationId);
                    // This count chooses the branch. Example: with BranchId 5 and OrganizationId
                    // 3, if no template has BranchId 5 and HospitalId 3 the count is 0 and the (0,
                    // 0) templates are returned. The count ignores entity state, so a branch whose
                    // own templates all point at inactive entities gets an empty result, not the
                    // defaults.
                    var clistcount = CodeTemplateList.Count(ct => ct.BranchId == BranchId && ct.HospitalId == OrganizationId);
                    if (clistcount == 0)
                    {
                        // Prefix and Suffix become empty strings instead of null so consumers can
                        // concatenate them directly; the rows are anonymous objects, so callers
                        // see them only through IEnumerable<object> and their property names.
                        res =
                     (from ct in CodeTemplateList
                      join em in elist
                      on ct.EntityId equals em.ID
                      where em.IsActive == true && ct.BranchId == 0 && ct.HospitalId == 0
                      select new
                      {
                          ct.Id,
                          ct.EntityId,
                          ct.TypeName,
                          Prefix = ct.Prefix != null ? ct.Prefix : "",
                          Suffix = ct.Suffix != null ? ct.Suffix : "",
                          ct.NoOfDigits,
                          ct.StartValue,
                          ct.CurrentValue,
                          ct.IsYearWise,
                          ct.IsActive,
                          ct.HospitalId,
                          ct.BranchId
                      }).ToList();

                    }
                    else
                    {
                        res =
                      (from ct in CodeTemplateList
                       join em in elist
                       on ct.EntityId equals em.ID
                       where em.IsActive == true && ct.BranchId == BranchId && ct.HospitalId == OrganizationId
                       select new
                       {
                           ct.Id,
                           ct.EntityId,
                           ct.TypeName,
                           Prefix = ct.Prefix != null ? ct.Prefix : "",
                           Suffix = ct.Suffix != null ? ct.Suffix : "",
                           ct.NoOfDigits,
                           ct.StartValue,
                           ct.CurrentValue,
                           ct.IsYearWise,
                           ct.IsActive,
                           ct.HospitalId,
                           ct.BranchId
                       }).ToList();

                    }
                }

            }
            catch (Exception ex)
            {
                // Wrapping keeps the original as InnerException and copies its message, but
                // callers only see the base Exception type.
                throw new Exception(ex.Message, ex);
            }


            return res;

        }
        #endregion
        #region CommonWebApi

        /// <summary>
        /// Searches patients on the HMS endpoint configured for the hospital and module and returns
        /// the response's data token as is. If no cached config matches HospitalId and the module
        /// id, oList[0] throws ArgumentOutOfRangeException, which is rethrown wrapped.
        /// </summary>
        public object LoadPatient(string HospitalCode, int BranchId,string PatientName, string VisitType, int HospitalId)
        {

            List<BillingDTO> billingList = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_billing = null;
            string dataresult = "";
            List<OrganizationConfigDTO> oList = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("billing: List", () => billingList))
                {
                    result_billing = auditScope.EventType;

                    oList = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");

                    // The filter uses both organization and module, so one organization can have
                    // different HMS settings per module; when several entries match, the first one
                    // is used.
                    oList = oList.Where(x => x.OrganizationId == HospitalId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                    string controller = "SearchPatientList/SearchPatientList";

                    json = new
                    {
                        QueryType = "PSI",
                        HospitalCode = HospitalCode,
                        BranchId = BranchId,
                        PatientName = PatientName,
                        VisitType= VisitType
                    };

                    // CreateHMS fills result with the response text; it is cast to string and
                    // parsed, so a body that is not a JSON object throws in JObject.Parse.
                    objweb.CreateHMS(oList[0].HmsApiUrl, controller, oList[0].HmsAuthToken, json,
                         out result, out statusCode, out exceptionMessage);

                    JObject jObject = JObject.Parse((string)result);

                    // Indexing a missing property on a JObject returns null, so a response without
                    // data gives the caller null rather than an exception.
                    return jObject["data"];
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Fetches every user from the authorize service and filters them here, returning raw
        /// JTokens rather than UserMasterDTO objects. Example: HospitalId 3 and UserName "ann" keep
        /// users of organization 3 whose name contains ann in any case, such as "Joanne"; an empty
        /// UserName keeps every user of that organization, and a null one throws.
        /// </summary>
        public object LoadUser(int HospitalId, int BranchId, string UserName)
        {

            List<BillingDTO> billingList = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_billing = null;
            string dataresult = "";


            try
            {
                using (AuditScope auditScope = AuditScope.Create("billing: List", () => billingList))
                {
                    result_billing = auditScope.EventType;
                    string controllerNameQuery = "UserMaster/List";
                    objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);

                    // If the body is a JSON string that holds JSON text, DeserializeObject unwraps
                    // it to that inner text; if it is already an object, ToString writes it back
                    // out. Either way JObject.Parse receives object text, and the list methods
                    // below repeat this step.
                    dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();

                    JObject jObject = JObject.Parse(dataresult);

                    // The (int?) cast yields null for a missing OrganizationId, which never equals
                    // HospitalId, so such users are dropped; a user whose UserName is missing
                    // makes ToLower throw and fails the whole call.
                    List<JToken> reslist= jObject["result"].Where(item => (int?)item["OrganizationId"] == HospitalId && ((string)item["UserName"]).ToLower().Contains(UserName.ToLower())).ToList();
                    
                    return reslist;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Follows the same HMS lookup steps as LoadPatient with another controller and body;
        /// CategoryListHMS posts to the same controller and differs only in the CategoryId value it
        /// sends.
        /// </summary>
        public object DepartmentListHMS(string hospitalCode, int HospitalId)
        {

            List<DepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_items = null;
            string dataresult = "";
            DepartmentMasterDTO itemConfig = null;

            List<OrganizationConfigDTO> oList = null;
            try
            {
                oList = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");

                oList = oList.Where(x => x.OrganizationId == HospitalId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string controller = "Hospitalsetup/Category_Department_Ins_Upd_sel";

                json = new
                {
                    QueryType = "CDS",
                    CategoryId = 2,
                    HospitalCode = hospitalCode,
                    IsActive = 1
                };

                objweb.CreateHMS(oList[0].HmsApiUrl, controller, oList[0].HmsAuthToken, json,
                        out result, out statusCode, out exceptionMessage);

                JObject jObject = JObject.Parse((string)result);

                var reslist = jObject["data"];

                return reslist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Asks the same controller for the entries under one department id and returns the data
        /// token, or null if the response has none.
        /// </summary>
        public object SubDepartmentListHMS(int departmentId, int HospitalId)
        {

            List<DepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_items = null;
            string dataresult = "";
            DepartmentMasterDTO itemConfig = null;

            List<OrganizationConfigDTO> oList = null;
            try
            {
                oList = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");

                oList = oList.Where(x => x.OrganizationId == HospitalId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string controller = "Hospitalsetup/Category_Department_Ins_Upd_sel";

                json = new
                {
                    QueryType = "SDPC",
                    DepartmentId = departmentId
                };

                objweb.CreateHMS(oList[0].HmsApiUrl, controller, oList[0].HmsAuthToken, json,
                        out result, out statusCode, out exceptionMessage);

                JObject jObject = JObject.Parse((string)result);

                var reslist = jObject["data"];

                return reslist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }


        /// <summary>
        /// Differs from DepartmentListHMS only by CategoryId = 1 in the body; like it, an
        /// organization without a matching cached config throws at oList[0].
        /// </summary>
        public object CategoryListHMS(string hospitalCode, int HospitalId)
        {

            List<DepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_items = null;
            string dataresult = "";
            DepartmentMasterDTO itemConfig = null;

            List<OrganizationConfigDTO> oList = null;
            try
            {
                oList = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");

                oList = oList.Where(x => x.OrganizationId == HospitalId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string controller = "Hospitalsetup/Category_Department_Ins_Upd_sel";

                json = new
                {
                    QueryType = "CDS",
                    CategoryId = 1,
                    HospitalCode = hospitalCode,
                    IsActive = 1
                };

                objweb.CreateHMS(oList[0].HmsApiUrl, controller, oList[0].HmsAuthToken, json,
                        out result, out statusCode, out exceptionMessage);

                JObject jObject = JObject.Parse((string)result);

                var reslist = jObject["data"];

                return reslist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// The body has the same shape as in SubDepartmentListHMS, with categoryId placed in the
        /// DepartmentId field, so for equal ids both methods send the same request.
        /// </summary>
        public object SubCategoryListHMS(int categoryId, int HospitalId)
        {

            List<DepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_items = null;
            string dataresult = "";
            DepartmentMasterDTO itemConfig = null;

            List<OrganizationConfigDTO> oList = null;
            try
            {
                oList = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");

                oList = oList.Where(x => x.OrganizationId == HospitalId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();

                string controller = "Hospitalsetup/Category_Department_Ins_Upd_sel";

                json = new
                {
                    QueryType = "SDPC",
                    DepartmentId = categoryId
                };

                objweb.CreateHMS(oList[0].HmsApiUrl, controller, oList[0].HmsAuthToken, json,
                        out result, out statusCode, out exceptionMessage);

                JObject jObject = JObject.Parse((string)result);

                var reslist = jObject["data"];

                return reslist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Downloads all organizations from the authorize service, stores them under
        /// InventoryOrganizationList with an absolute expiry one day from now, and returns them;
        /// the list methods below follow the same steps with their own controller and cache key.
        /// </summary>
        public List<OrganizationMasterDTO> OrganizationList()
        {


            List<OrganizationMasterDTO> ulist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";

            try
            {
                string controllerNameQuery = "OrganizationMaster/List";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                // A response without a result property makes the indexer return null and ToObject
                // throw NullReferenceException; a JSON null result makes ToObject return null,
                // which the check below keeps out of the cache.
                ulist = keyValuePairs["result"].ToObject<List<OrganizationMasterDTO>>();


                if (ulist != null)
                {
                    // DateTimeOffset.Now.AddDays(1) sets the expiry a fixed day after this call,
                    // not after the last read; each call writes a new expiry one day out.
                    cache.SetData<List<OrganizationMasterDTO>>("InventoryOrganizationList", ulist, DateTimeOffset.Now.AddDays(1));
                }

                return ulist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Fetches BranchMaster/List and caches it as InventoryBranchList, using the same steps as
        /// OrganizationList.
        /// </summary>
        public List<BranchMasterDTO> BranchList()
        {


            List<BranchMasterDTO> blist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";

            try
            {
                string controllerNameQuery = "BranchMaster/List";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                blist = keyValuePairs["result"].ToObject<List<BranchMasterDTO>>();


                if (blist != null)
                {
                    cache.SetData<List<BranchMasterDTO>>("InventoryBranchList", blist, DateTimeOffset.Now.AddDays(1));
                }

                return blist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Returns object although the value is a List&lt;DepartmentMasterDTO&gt;, so callers must
        /// cast; it is cached as InventoryDepartmentMasterList.
        /// </summary>
        public object DepartmentList()
        {


            List<DepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";
            DepartmentMasterDTO itemConfig = null;

            try
            {
                string controllerNameQuery = "DepartmentMaster/List";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                dlist = keyValuePairs["result"].ToObject<List<DepartmentMasterDTO>>();


                if (dlist != null)
                {
                    cache.SetData<List<DepartmentMasterDTO>>("InventoryDepartmentMasterList", dlist, DateTimeOffset.Now.AddDays(1));
                }

                return dlist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Cached under InventorySubDepartmentList; like DepartmentList, it returns the typed list
        /// as object.
        /// </summary>
        public object SubDepartmentList()
        {


            List<SubDepartmentMasterDTO> dlist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";
            SubDepartmentMasterDTO itemConfig = null;

            try
            {
                string controllerNameQuery = "SubDepartmentMaster/List";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                dlist = keyValuePairs["result"].ToObject<List<SubDepartmentMasterDTO>>();


                if (dlist != null)
                {
                    cache.SetData<List<SubDepartmentMasterDTO>>("InventorySubDepartmentList", dlist, DateTimeOffset.Now.AddDays(1));
                }

                return dlist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Typed counterpart of the user fetch in LoadUser: the full list is deserialized into
        /// UserMasterDTO and cached as InventoryUserList, with no filtering by organization or
        /// name.
        /// </summary>
        public List<UserMasterDTO> ListUser()
        {


            List<UserMasterDTO> ulist = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";

            try
            {
                string controllerNameQuery = "UserMaster/List";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                ulist = keyValuePairs["result"].ToObject<List<UserMasterDTO>>();


                if (ulist != null)
                {
                    cache.SetData<List<UserMasterDTO>>("InventoryUserList", ulist, DateTimeOffset.Now.AddDays(1));
                }

                return ulist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Writes InventoryOrganizationConfigList, the entry that LoadPatient and the HMS list
        /// methods read to find each organization's HmsApiUrl and HmsAuthToken, so it has to run
        /// before those lookups.
        /// </summary>
        public object OrganizationConfigList()
        {


            List<OrganizationConfigDTO> oList = null;

            object result = null;
            int statusCode = 0;
            string exceptionMessage = "";
            string result_user = null;
            string dataresult = "";

            try
            {
                string controllerNameQuery = "Common/ListOrganizationConfig";
                objweb.List(baseUrlAuthorize, controllerNameQuery, ref result, ref statusCode, ref exceptionMessage);
                dataresult = JsonConvert.DeserializeObject(result.ToString()).ToString();
                JObject keyValuePairs = JObject.Parse(dataresult);
                oList = keyValuePairs["result"].ToObject<List<OrganizationConfigDTO>>();


                if (oList != null)
                {
                    // All organizations' configs are stored as one list under one key, so this
                    // write replaces the config for every organization at once.
                    cache.SetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList", oList, DateTimeOffset.Now.AddDays(1));
                }

                return oList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        #endregion CommonWebApi

    }
}

/*
 * Handles approval-history operations. Approve, reject and PO status changes pass their values
 * straight to Utility, while the approval list is fetched over HTTP from an authorization API.
 * That API's base URL is read from organization configuration held in the shared Redis-backed
 * cache. Each method catches any exception and rethrows a new Exception with the same message and
 * the original as inner exception.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using PlatformBase;
using PlatformBaseLibrary;
using PlatformCoreServices;
using PlatformDataAccess.DataAccessMgr;
using PlatformDataAccess;

namespace PlatformBusiness.Business
{
    public class ApprovalHistoryBL : IApprovalHistoryBL
    {
        string exceptionMessage = "";
        string dataresult = "";
        object result;
        int statusCode;
        object json;
        /// <summary>
        /// These three settings are read from DataFactory configuration once per instance, when the
        /// instance is created.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        string AuthToken = DataFactory.GetConfiguration()["AppSettings:AuthToken"];
        string ModuleId = DataFactory.GetConfiguration()["ModuleId"];
        /// <summary>
        /// Static, so it is shared by all instances, and every constructor call replaces it with a
        /// new CacheService on the configured connection string.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        public static AppCache obj;
        WebClient<string> objweb = new WebClient<string>();
        public ApprovalHistoryBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        public object UpdateApprovalHistory(ApprovalHistoryDTO objApprovalHistory)
        {
            object res = null;
            try
            {
                // Passes the DTO fields in the order Utility.ApprovalUpdate takes them, with the
                // result returned unchanged to the caller.
                res = Utility.ApprovalUpdate(objApprovalHistory.ID,objApprovalHistory.EntityOperationId, objApprovalHistory.EntityTransactionId, objApprovalHistory.ApproverID, objApprovalHistory.IsApproved, objApprovalHistory.Remarks, objApprovalHistory .DepRoleID, objApprovalHistory.ApprovedAt );
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return res;
        }
        public object POReject(ApprovalHistoryDTO objApprovalHistory)
        {
            object res = null;
            try
            {
                // Uses the same argument list as the approval path but routes to
                // Utility.ApprovalReject, and IsApproved is forwarded as given.
                res = Utility.ApprovalReject(objApprovalHistory.ID, objApprovalHistory.EntityOperationId, objApprovalHistory.EntityTransactionId, objApprovalHistory.ApproverID, objApprovalHistory.IsApproved, objApprovalHistory.Remarks, objApprovalHistory.DepRoleID, objApprovalHistory.ApprovedAt);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return res;
        }

        public  object GetPOApprovalList(int Id, int OrganizationId)
        {
            List<ApprovalHistoryDTO> approvalHistoryData = null;
            object resJson = null;
            int statusCode = 0;
            string resMessage = "";
            string EventType = null;
            string jsonfinal = "";
            ApprovalHistoryDTO ApprovalHistory = null;
            List<OrganizationConfigDTO> orglist = null;

            try
            {
                orglist = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                // Keeps only entries for this organization and the configured module; for example,
                // OrganizationId 5 with ModuleId "3" keeps entries where OrganizationId is 5 and
                // ModuleId is 3.
                orglist = orglist.Where(x => x.OrganizationId == OrganizationId && x.ModuleId == Convert.ToInt32(ModuleId)).ToList();
                string ApprovalHistoryPO = "ApprovalHistory/GetApprovalHistoryByEntityTransactionId?Id=" + Id.ToString();
                // Only the first matching entry's AuthorizationApiUrl is used; if nothing matched,
                // orglist[0] throws and the catch below rethrows it.
                objweb.List(orglist[0].AuthorizationApiUrl, ApprovalHistoryPO, out resJson, out statusCode, out resMessage);
                // The response is a JSON string literal that itself contains JSON, so it is
                // deserialized once to get the inner text before parsing it as an object.
                jsonfinal = (string)JsonConvert.DeserializeObject(resJson.ToString());
                JObject resData = JObject.Parse(jsonfinal);
                // Converts the payload to typed DTOs, so a payload of the wrong shape throws here
                // even though the raw token is what gets returned.
                List<ApprovalHistoryDTO> appHistorylist = resData["result"].ToObject<List<ApprovalHistoryDTO>>();
                approvalHistoryData = appHistorylist;
                // Returns the JToken under "result" rather than the typed list.
                return resData["result"];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        public object POApprovalStatus(int Id,bool status)
        {
            
            string EventType = null;
            ApprovalHistoryDTO ApprovalHistory = null;

            try
            {
                // Opens an Audit.NET scope with event type "ApprovalHistory: List" around the
                // status change.
                using (var MGMLogAudit = AuditScope.Create("ApprovalHistory: List", () => ApprovalHistory))
                {
                    EventType = MGMLogAudit.EventType;
                    Utility.POApprovalStatus(Id, status);
                    // Returns an empty string once Utility.POApprovalStatus completes without
                    // throwing.
                    return "";
                }
               
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
    }
}

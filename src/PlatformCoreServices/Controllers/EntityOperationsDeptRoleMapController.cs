/*
 * Answers permission queries by role: one action returns the rights held by a role within a module
 * and organization, the other passes an entity id and a role id to CheckMenuRights. Both read the
 * X-Auth-Token and SessionID headers, authenticate through Utilities.IsAuthenticated, call a fresh
 * EntityOperationsDeptRoleMapBL, and return Utilities.GetResult over the serialized result or over
 * the ErrorInfo from any caught exception.
 */
using CoreDomain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBase;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using System.Dynamic;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Both actions are GET endpoints under
    /// PlatformCoreServices/Inventory/EntityOperationsDeptRoleMap, named by their ActionName
    /// values.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class EntityOperationsDeptRoleMapController : Controller
    {
        /// <summary>
        /// Reads RoleId, ModuleId and OrganizationId from the query string and passes all three to
        /// EntityOperationsDeptRoleMapBL.GetRightsByRoleIdModuleId, serializing its return value
        /// with Utilities.JsonSettings.
        /// </summary>
        [HttpGet]
        [ActionName("GetRightsByRoleIdModuleId")]
        public string GetRightsByRoleIdModuleId(int RoleId, int ModuleId, int OrganizationId)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            EntityOperationsDeptRoleMapDTO objEntityOperationsDeptRoleMap = null;
            IEntityOperationsDeptRoleMapBL objEntityOperationsDeptRoleMapBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                // A false return from IsAuthenticated skips the block without raising anything, so
                // the caller gets GetResult over null data and a null error.
                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Only RoleId must be positive: RoleId=0 gives InvalidRequest, whereas
                        // ModuleId=0 or OrganizationId=0, including missing values, are passed
                        // through unchecked.
                        if (RoleId > 0)
                        {
                            objEntityOperationsDeptRoleMapBL = new EntityOperationsDeptRoleMapBL();
                            jsonString = JsonConvert.SerializeObject(objEntityOperationsDeptRoleMapBL.GetRightsByRoleIdModuleId(RoleId, ModuleId, OrganizationId), Utilities.JsonSettings());
                        }
                        else
                        {
                            customException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Any exception IsAuthenticated supplied is replaced by a plain
                        // NotAuthenticatedUser exception before being thrown.
                        customException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (customException != null)
                    {
                        throw customException;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Passes EntityId and RoleId from the query string to
        /// EntityOperationsDeptRoleMapBL.CheckMenuRights with no range check on either, so missing
        /// values arrive as 0.
        /// </summary>
        [HttpGet]
        [ActionName("CheckMenuRights")]
        public string CheckMenuRights(int EntityId, int RoleId)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            EntityOperationsDeptRoleMapDTO objEntityOperationsDeptRoleMap = null;
            IEntityOperationsDeptRoleMapBL objEntityOperationsDeptRoleMapBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objEntityOperationsDeptRoleMap == null)
                        {
                            objEntityOperationsDeptRoleMapBL = new EntityOperationsDeptRoleMapBL();
                            jsonString = JsonConvert.SerializeObject(objEntityOperationsDeptRoleMapBL.CheckMenuRights(EntityId, RoleId), Utilities.JsonSettings());
                        }
                        else
                        {
                            customException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        customException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (customException != null)
                    {
                        throw customException;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors thrown above or by the business layer become the ErrorInfo, and
                // jsonString is nulled so only the error is reported.
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }
    }
}

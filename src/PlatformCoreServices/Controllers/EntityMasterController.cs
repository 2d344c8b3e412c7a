/*
 * Handles entity master records over HTTP: create, update, list, get by id, delete, and a lookup
 * of entities by module and organization, each delegated to a new EntityMasterBL. Every action
 * authenticates the caller from the X-Auth-Token and SessionID headers via
 * Utilities.IsAuthenticated, validates its own argument, and serializes the business layer's
 * return value with Json.NET. Any exception raised along the way, including the controller's own
 * InvalidRequest and NotAuthenticatedUser errors, is caught and converted by
 * Utilities.GetErrorFromException, and Utilities.GetResult produces the final string from either
 * the JSON or that error.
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
using System.IO;
using Utilities = PlatformCoreServices.Utility;
using Microsoft.AspNetCore.Http;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes combine the controller name without its Controller suffix and the ActionName, for
    /// example
    /// PlatformCoreServices/Inventory/EntityMaster/GetEntityByModuleId?ModuleId=2&amp;OrganizationId=1.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class EntityMasterController : Controller
    {

        /// <summary>
        /// Creates an entity from the JSON body by passing the EntityMasterDTO straight to
        /// EntityMasterBL.Create; the controller only checks that the body bound to a non-null
        /// object.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateEntityMaster([FromBody] EntityMasterDTO objEntityMaster)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;


            // Declared through the IEntityMasterBL interface, though each action constructs the
            // concrete EntityMasterBL itself, so changing the implementation means editing every
            // action.
            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                // The token and session id come from headers, not from the body or query string,
                // so every route in this class needs them, GET requests included.
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                // Three outcomes come out of this call: true with no exception runs the action,
                // true with an exception is reported as NotAuthenticatedUser, and false skips
                // everything inside, leaving GetResult with null data and no error.
                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // An EntityMasterDTO that failed to bind, because the body was empty or
                        // not valid JSON for it, is rejected as InvalidRequest.
                        if (objEntityMaster != null)
                        {

                            objEntityMasterBL = new EntityMasterBL();
                            // The shared Utilities.JsonSettings govern how the Create result is
                            // written, so changes there alter this response.
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.Create(objEntityMaster), Utilities.JsonSettings());
                        }
                        else
                        {
                            customException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Replaces whatever exception IsAuthenticated returned, so its message
                        // never reaches the client; only NotAuthenticatedUser does.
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
                // jsonString is reset so GetResult is handed the error alone, whether it came from
                // authentication, validation, EntityMasterBL or serialization.
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Updates an entity through EntityMasterBL.Update with the same null check and error
        /// handling as Create; both are POST endpoints told apart only by the action segment.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateEntityMaster([FromBody] EntityMasterDTO objEntityMaster)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;


            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objEntityMaster != null)
                        {

                            objEntityMasterBL = new EntityMasterBL();
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.Update(objEntityMaster), Utilities.JsonSettings());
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
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Returns all entities from EntityMasterBL.List, taking nothing from the request besides
        /// the two authentication headers.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;

            EntityMasterDTO objEntityMaster = null;
            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objEntityMaster == null)
                        {
                            objEntityMasterBL = new EntityMasterBL();
                            // This is the one serialization in the class without
                            // Utilities.JsonSettings(), so list output follows Json.NET defaults.
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.List());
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
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Fetches one entity by id; for a request like .../EntityMaster/Get?id=12 the business
        /// layer receives 12.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;


            EntityMasterDTO objEntityMaster = null;
            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Ids of 0 or below, including a missing id which binds as 0, are answered
                        // with InvalidRequest and never reach EntityMasterBL.GetById.
                        if (id > 0)
                        {

                            objEntityMasterBL = new EntityMasterBL();
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.GetById(id), Utilities.JsonSettings());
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
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }


        /// <summary>
        /// Deletes an entity on HTTP DELETE by passing ID to EntityMasterBL.Delete and serializing
        /// its return value.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;


            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Without an else branch, a non-positive ID leaves both the data and the
                        // error unset, so GetResult is called with null for each.
                        if (ID > 0)
                        {
                            objEntityMasterBL = new EntityMasterBL();
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.Delete(ID), Utilities.JsonSettings());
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
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Lists the entities for a module within an organization: ModuleId=2 and OrganizationId=1
        /// from the query string are passed on as EntityMasterBL.GetEntityByModuleId(2, 1).
        /// </summary>
        [HttpGet]
        [ActionName("GetEntityByModuleId")]
        public string GetEntityByModuleId(int ModuleId, int OrganizationId)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;


            EntityMasterDTO objEntityMaster = null;
            IEntityMasterBL objEntityMasterBL = null;


            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Only ModuleId is range-checked: ModuleId=0 yields InvalidRequest, while
                        // OrganizationId is passed on as given, so a missing OrganizationId
                        // arrives as 0.
                        if (ModuleId > 0)
                        {

                            objEntityMasterBL = new EntityMasterBL();
                            jsonString = JsonConvert.SerializeObject(objEntityMasterBL.GetEntityByModuleId(ModuleId, OrganizationId), Utilities.JsonSettings());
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
                // Any exception from GetEntityByModuleId ends here, becoming the ErrorInfo that
                // GetResult reports in place of data.
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }


    }
}

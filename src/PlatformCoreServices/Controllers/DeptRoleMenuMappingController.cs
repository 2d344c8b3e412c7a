/*
 * Exposes create, update, list, get-by-id and delete endpoints for department-role-menu mapping
 * records, each a thin wrapper around a new DeptRoleMenuMappingBL. Every action reads the
 * X-Auth-Token and SessionID headers, checks them with Utilities.IsAuthenticated, validates its
 * input, calls the business layer and serializes the result with Json.NET. Every path, including
 * caught exceptions, ends in Utilities.GetResult, which gets either the JSON text or an ErrorInfo
 * built from the exception. The controller has no fields, so no state is shared between actions or
 * requests.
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

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [action] token takes each method's ActionName rather than its C# name, so
    /// CreateDeptRoleMenuMapping is reached at
    /// PlatformCoreServices/Inventory/DeptRoleMenuMapping/Create, with the Controller suffix
    /// dropped from the class name.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class DeptRoleMenuMappingController : Controller
    {

        /// <summary>
        /// Accepts a DeptRoleMenuMappingDTO from the JSON request body and hands it unchanged to
        /// DeptRoleMenuMappingBL.Create; the object that Create returns is serialized with
        /// Utilities.JsonSettings and becomes the data part of the result.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateDeptRoleMenuMapping([FromBody] DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            // Starting value only: GetResult overwrites it before the return on every path,
            // including the one through the catch block.
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            IDeptRoleMenuMappingBL objDeptRoleMenuMappingBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                // IsAuthenticated reports through both its return value and the out exception:
                // only a true return with a null exception lets the action run, a true return with
                // an exception is turned into NotAuthenticatedUser below, and a false return skips
                // the block, so GetResult is called with null data and a null error.
                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // On a Controller-derived class a missing or undeserializable JSON body
                        // binds as null, and that case is answered with InvalidRequest without
                        // calling the business layer.
                        if (objDeptRoleMenuMapping != null)
                        {

                            // The business object is built per request and only after the
                            // authentication and input checks pass, so rejected calls never create
                            // one.
                            objDeptRoleMenuMappingBL = new DeptRoleMenuMappingBL();
                            jsonString = JsonConvert.SerializeObject(objDeptRoleMenuMappingBL.Create(objDeptRoleMenuMapping), Utilities.JsonSettings());
                        }
                        else
                        {
                            customException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The exception supplied by IsAuthenticated is dropped here, so the client
                        // sees the NotAuthenticatedUser message rather than that exception's own
                        // text.
                        customException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Validation and authentication failures are thrown instead of returned so
                    // that they take the same catch and GetResult path as exceptions from the
                    // business layer or from serialization.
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
        /// Same flow as Create but calls DeptRoleMenuMappingBL.Update; it is also an HTTP POST,
        /// told apart from Create only by the action segment of the URL, Update versus Create.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateDeptRoleMenuMapping([FromBody] DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            IDeptRoleMenuMappingBL objDeptRoleMenuMappingBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objDeptRoleMenuMapping != null)
                        {

                            objDeptRoleMenuMappingBL = new DeptRoleMenuMappingBL();
                            jsonString = JsonConvert.SerializeObject(objDeptRoleMenuMappingBL.Update(objDeptRoleMenuMapping), Utilities.JsonSettings());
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
        /// Returns every record from DeptRoleMenuMappingBL.List; it reads no parameters, so only
        /// the two headers affect the outcome.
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
            DeptRoleMenuMappingDTO objDeptRoleMenuMapping = null;
            IDeptRoleMenuMappingBL objDeptRoleMenuMappingBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objDeptRoleMenuMapping == null)
                        {
                            objDeptRoleMenuMappingBL = new DeptRoleMenuMappingBL();
                            // Unlike the other actions, this serializes with Json.NET's default
                            // settings rather than Utilities.JsonSettings(), so changes to the
                            // shared settings do not reach the list output.
                            jsonString = JsonConvert.SerializeObject(objDeptRoleMenuMappingBL.List());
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
        /// Fetches one mapping by id, which comes from the query string, for example
        /// PlatformCoreServices/Inventory/DeptRoleMenuMapping/Get?id=7.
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
            DeptRoleMenuMappingDTO objDeptRoleMenuMapping = null;
            IDeptRoleMenuMappingBL objDeptRoleMenuMappingBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Only positive ids reach the business layer: id=7 is looked up, while
                        // id=0, a negative id or an absent id, which binds as 0, becomes
                        // InvalidRequest.
                        if (id > 0)
                        {
                            objDeptRoleMenuMappingBL = new DeptRoleMenuMappingBL();
                            jsonString = JsonConvert.SerializeObject(objDeptRoleMenuMappingBL.GetById(id), Utilities.JsonSettings());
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
        /// Removes a mapping through DeptRoleMenuMappingBL.Delete and serializes its return value;
        /// the ID is read from the query string and the action answers HTTP DELETE only.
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
            IDeptRoleMenuMappingBL objDeptRoleMenuMappingBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // This check has no else branch: an ID of 0 or less sets no exception and
                        // leaves jsonString null, so GetResult receives neither data nor an error.
                        if (ID > 0)
                        {
                            objDeptRoleMenuMappingBL = new DeptRoleMenuMappingBL();
                            jsonString = JsonConvert.SerializeObject(objDeptRoleMenuMappingBL.Delete(ID), Utilities.JsonSettings());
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
    }
}

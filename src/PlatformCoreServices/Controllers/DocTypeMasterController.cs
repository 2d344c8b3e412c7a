/*
 * Serves create, update, list, get-by-id and delete requests for document type master records by
 * delegating each to a fresh DocTypeMasterBL. Each action follows one sequence: read the
 * X-Auth-Token and SessionID headers, confirm them through Utilities.IsAuthenticated, check the
 * input, call the business layer, and serialize its return value to JSON. Exceptions at any step
 * are caught and turned into an ErrorInfo by Utilities.GetErrorFromException, and
 * Utilities.GetResult combines the JSON or the error into the returned string.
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
    /// With ActionName values filling [action], the endpoints are
    /// PlatformCoreServices/Inventory/DocTypeMaster/Create, Update, List, Get and Delete, whatever
    /// the C# method names are.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class DocTypeMasterController : Controller
    {

        /// <summary>
        /// Creates a document type from the DocTypeMasterDTO in the request body; the DTO is not
        /// inspected here beyond the null check, so no field-level checking is done in this
        /// controller.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateDocTypeMaster([FromBody] DocTypeMasterDTO objDocTypeMaster)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            IDocTypeMasterBL objDocTypeMasterBL = null;

            try
            {
                // ASP.NET Core matches header names case-insensitively, so a client sending
                // x-auth-token or sessionid is read the same way.
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                // The out exception matters even when the call returns true: a true result with a
                // non-null exception still ends in NotAuthenticatedUser, and a false result
                // bypasses the whole block so no error is produced here.
                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // A null DTO, as bound from an empty or malformed JSON body, is rejected
                        // with InvalidRequest before any business object is created.
                        if (objDocTypeMaster != null)
                        {

                            objDocTypeMasterBL = new DocTypeMasterBL();
                            jsonString = JsonConvert.SerializeObject(objDocTypeMasterBL.Create(objDocTypeMaster), Utilities.JsonSettings());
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
                    // Throwing here sends the InvalidRequest or NotAuthenticatedUser exception
                    // into the catch below, so GetResult formats it the same way as a failure
                    // inside DocTypeMasterBL.
                    if (customException != null)
                    {
                        throw customException;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the header checks, the business layer and JSON serialization all
                // land here and become an ErrorInfo; the data part is forced to null so only the
                // error is reported.
                jsonString = null;
                errorMsg = Utilities.GetErrorFromException(ex);
            }
            // Reached on success and failure alike, because the catch block absorbs the exception;
            // GetResult alone decides the text sent back.
            returnResult = Utilities.GetResult(jsonString, errorMsg);
            return returnResult;
        }

        /// <summary>
        /// Updates a document type from the request body by calling DocTypeMasterBL.Update; input
        /// handling and error reporting match CreateDocTypeMaster step for step, and it too is
        /// bound to HTTP POST.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateDocTypeMaster([FromBody] DocTypeMasterDTO objDocTypeMaster)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            IDocTypeMasterBL objDocTypeMasterBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objDocTypeMaster != null)
                        {

                            objDocTypeMasterBL = new DocTypeMasterBL();
                            jsonString = JsonConvert.SerializeObject(objDocTypeMasterBL.Update(objDocTypeMaster), Utilities.JsonSettings());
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
        /// Lists all document types through DocTypeMasterBL.List; no request parameters are read.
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
            DocTypeMasterDTO objDocTypeMaster = null;
            IDocTypeMasterBL objDocTypeMasterBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        if (objDocTypeMaster == null)
                        {
                            objDocTypeMasterBL = new DocTypeMasterBL();
                            // Serialized without Utilities.JsonSettings(), so this list uses
                            // Json.NET defaults while Get, Create, Update and Delete use the
                            // shared settings.
                            jsonString = JsonConvert.SerializeObject(objDocTypeMasterBL.List());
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
        /// Looks up a single document type by id, for example .../DocTypeMaster/Get?id=3 calls
        /// DocTypeMasterBL.GetById(3) and serializes its return value.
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
            DocTypeMasterDTO objDocTypeMaster = null;
            IDocTypeMasterBL objDocTypeMasterBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // Zero and negative ids are refused with InvalidRequest; an id missing
                        // from the query string also binds as 0 and is refused the same way.
                        if (id > 0)
                        {

                            objDocTypeMasterBL = new DocTypeMasterBL();
                            jsonString = JsonConvert.SerializeObject(objDocTypeMasterBL.GetById(id), Utilities.JsonSettings());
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
        /// Handles HTTP DELETE at .../DocTypeMaster/Delete?Id=5, passing the id to
        /// DocTypeMasterBL.Delete and serializing whatever it returns.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string returnResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo errorMsg = null;
            Exception customException = null;
            string XAuthkey = string.Empty;
            string SessionID = string.Empty;
            IDocTypeMasterBL objDocTypeMasterBL = null;

            try
            {
                XAuthkey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(Request.Headers["SessionID"]);


                if (Utilities.IsAuthenticated(XAuthkey, SessionID, out customException))
                {
                    if (customException == null)
                    {
                        // No else branch follows: an Id of 0 or less raises no exception, so the
                        // response is built from null data and a null error.
                        if (Id > 0)
                        {
                            objDocTypeMasterBL = new DocTypeMasterBL();
                            jsonString = JsonConvert.SerializeObject(objDocTypeMasterBL.Delete(Id), Utilities.JsonSettings());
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

/*
 * Exposes item generic master records over HTTP: create and update take a JSON body, list and get
 * return records, and delete and active change one record by id. Every action follows the same
 * sequence: read the X-Auth-Token and SessionID headers, require both Utility.IsAuthenticated and
 * Utility.IsAuthorized to return true, validate the input, call a newly built ItemGenericMASBL,
 * and serialize its result with Json.NET. An exception raised along the way is caught and turned
 * into an ErrorInfo. Utility.GetResult then combines the JSON text and the error into the one
 * string each action returns. No state is kept between requests, since each call builds its own
 * business object.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Http;
using PlatformBaseLibrary;
using Newtonsoft.Json;
using PlatformBusiness.Business;
using System;
using CoreDomain;
namespace PlatformCoreServices.Controllers
{
    #region ItemGenericMAS
    /// <summary>
    /// The [controller] token becomes ItemGenericMAS and [action] takes each ActionName value, so
    /// the create action, for example, is reached with POST
    /// PlatformCoreServices/Inventory/ItemGenericMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ItemGenericMASController : Controller
    {
        #region CreateItemGenericMAS
        /// <summary>
        /// The body is bound from JSON into an ItemGenericMASDTO; when the parameter arrives null,
        /// the check below reports the request as invalid instead of calling the business layer.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateItemGenericMAS([FromBody] ItemGenericMASDTO objItemGenericMAS)
        {
            string str = UserInfoConstants.Failure;
            // Set only after a business call and its serialization succeed; it and objErrorInfo
            // are the two inputs to GetResult, and no path sets both.
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            // Shared by the out parameters of both checks and by the validation below; whatever it
            // holds at the end of the checked block decides whether the action throws.
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {
                // Headers return StringValues, and Convert.ToString gives an empty string for a
                // missing header and a comma-joined string for a repeated one, so neither local is
                // ever null.
                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // The && short-circuits, so IsAuthorized runs only after IsAuthenticated returns
                // true, and its out value replaces whatever IsAuthenticated set. If either returns
                // false, the whole block is skipped and nothing is thrown, so GetResult receives
                // null for both the JSON and the error.
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    // Even when both checks return true, a non-null out exception is treated as a
                    // failed login and replaced by the NotAuthenticatedUser message below.
                    if (objException == null)
                    {
                        if (objItemGenericMAS != null)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            // CreateCustom's return value is serialized with the shared
                            // Utility.JsonSettings(), and that JSON text is the success payload
                            // handed to GetResult.
                            strJsonStringOut = JsonConvert.SerializeObject(new ItemGenericMASBL().CreateCustom(objItemGenericMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Input and login problems are raised as exceptions rather than returned
                    // directly, so they pass through the same catch and GetErrorFromException path
                    // as failures from the business layer.
                    if (objException != null)
                    {
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                // Ensures GetResult sees only the error on this path.
                strJsonStringOut = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            // GetResult is the single exit, so it shapes every outcome: a success, a caught error,
            // or a failed check with both values null.
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }

        #endregion
        #region UpdateItemGenericMAS

        /// <summary>
        /// Same flow as create, with UpdateCustom as the business call; a null body ends the
        /// request as InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateItemGenericMAS([FromBody] ItemGenericMASDTO objItemGenericMAS)
        {
            string str = UserInfoConstants.Failure;
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {
                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    if (objException == null)
                    {
                        if (objItemGenericMAS != null)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            strJsonStringOut = JsonConvert.SerializeObject(new ItemGenericMASBL().UpdateCustom(objItemGenericMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                strJsonStringOut = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }
        #endregion
        #region ItemGenericMASList
        /// <summary>
        /// Takes no parameters, so only the two headers and the two checks decide the outcome.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string str = UserInfoConstants.Failure;
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            ItemGenericMASDTO objItemGenericMAS = null;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {
                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    if (objException == null)
                    {

                        if (objItemGenericMAS == null)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            // Unlike the other actions, the list is serialized without
                            // Utility.JsonSettings(), so Json.NET's default settings apply to this
                            // output.
                            strJsonStringOut = JsonConvert.SerializeObject(new ItemGenericMASBL().ListCustom());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    };
                    if (objException != null)
                        throw objException;
                }
            }
            catch (Exception ex)
            {
                strJsonStringOut = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }
        #endregion
        #region GetById
        /// <summary>
        /// id binds from the route or query string, for example Get?id=7; a missing or non-numeric
        /// value leaves it at 0.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string str = UserInfoConstants.Failure;
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            ItemGenericMASDTO objItemGenericMAS = null;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {
                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // Zero and negative ids are rejected before the business layer runs, so a
                        // request with id=0 returns the InvalidRequest error.
                        if (id > 0)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            // This action calls GetById on the instance created on the line above.
                            strJsonStringOut = JsonConvert.SerializeObject(objItemGenericMASBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    };
                    if (objException != null)
                        throw objException;
                }
            }
            catch (Exception ex)
            {
                strJsonStringOut = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }
        #endregion
        #region Delete
        /// <summary>
        /// Id binds from the query string, for example DELETE
        /// PlatformCoreServices/Inventory/ItemGenericMAS/Delete?Id=12; binding ignores case, so
        /// ?id=12 binds as well.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string str = UserInfoConstants.Failure;
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {

                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // Unlike GetById, an Id of zero or less sets no exception here, so the
                        // request falls through and GetResult gets null for both the JSON and the
                        // error.
                        if (Id > 0)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            // DeleteCustom's return value is serialized as the success payload.
                            strJsonStringOut = JsonConvert.SerializeObject(new ItemGenericMASBL().DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception ex)
            {
                strJsonStringOut = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }
        #endregion
        #region Active

        /// <summary>
        /// Both values bind from the query string, for example PUT
        /// PlatformCoreServices/Inventory/ItemGenericMAS/Active?Id=3&amp;Status=false; a missing
        /// Status binds as false and a missing Id as 0.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, Boolean Status)
        {
            string str = UserInfoConstants.Failure;
            string strJsonStringOut = null;
            ErrorInfo objErrorInfo = null;
            Exception objException = null;
            string strXAuthToken = string.Empty;
            string strSessionID = string.Empty;
            IItemGenericMASBL objItemGenericMASBL = null;
            try
            {
                strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strXAuthToken, strSessionID, out objException) && Utility.IsAuthorized(strXAuthToken, strSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // As in Delete, a non-positive Id leaves both the JSON and the error null
                        // rather than raising InvalidRequest.
                        if (Id > 0)
                        {
                            objItemGenericMASBL = new ItemGenericMASBL();
                            // Id and Status are passed unchanged to the business Active method,
                            // and its return value becomes the serialized payload.
                            strJsonStringOut = JsonConvert.SerializeObject(new ItemGenericMASBL().Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception ex)
            {
                strJsonStringOut = null;
                // Exceptions from the header checks, the business Active call and serialization
                // all end up here as an ErrorInfo.
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJsonStringOut, objErrorInfo);
        }
        #endregion
    }
    #endregion
}

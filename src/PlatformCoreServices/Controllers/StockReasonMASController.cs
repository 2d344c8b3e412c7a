/*
 * Exposes HTTP actions to create, update, list, fetch, delete and set the active flag of
 * StockReasonMAS records, each through a new StockReasonMASBL built per request. Every action
 * follows the same path: read the X-Auth-Token and SessionID headers, pass them to
 * Utility.IsAuthenticated and then Utility.IsAuthorized, check its input, call one business
 * method, and serialize that method's return value to JSON with Newtonsoft. Failures from the
 * checks are raised as exceptions, so they share one catch block with business-layer errors, where
 * Utility.GetErrorFromException turns them into an ErrorInfo. Each action returns
 * Utility.GetResult of the JSON text and that error, at most one of which is non-null. The
 * controller has no fields, so nothing is shared between requests.
 */
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

using Microsoft.AspNetCore.Mvc;
using System;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [action] token is replaced by each method's ActionName, so Create, for example, is
    /// reached at PlatformCoreServices/Inventory/StockReasonMAS/Create. The template has no
    /// placeholders, so simple parameters such as id and Status are bound from the query string.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockReasonMASController : Controller
    {
        /// <summary>
        /// To Create StockReasonMAS.
        /// </summary>
        /// <param name="objStockReasonMAS">StockReasonMASDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockReasonMAS([FromBody] StockReasonMASDTO objStockReasonMAS)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            // Stays null unless the business call completes; GetResult receives it as the success
            // payload.
            string strSuccessResult = null;
            // Assigned only in the catch block, so a non-null value means something in the try
            // block threw.
            ErrorInfo objError = null;
            // Receives the out value from the authentication and authorization calls, and is then
            // reused to carry validation failures to the single throw below.
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                // Both headers are read fresh on every request, and nothing is cached, so each
                // call is checked on its own.
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // The && short-circuits: IsAuthorized runs only after IsAuthenticated returns
                // true, and exUtility then holds what IsAuthorized wrote. If either returns false,
                // the whole block is skipped and nothing is thrown, so the method ends with
                // GetResult(null, null).
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    // Even when both checks return true, a non-null out exception is still treated
                    // as a failure.
                    if (exUtility == null)
                    {
                        // When the body does not bind to a StockReasonMASDTO, the parameter is
                        // null; that case is rejected here before any business call.
                        if (objStockReasonMAS != null)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // Whatever CreateCustom returns is serialized with the shared
                            // Utility.JsonSettings, so its formatting matches the Update, Get,
                            // Delete and Active actions.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.CreateCustom(objStockReasonMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Replaces the exception the utility produced, so the caller gets the
                        // NotAuthenticatedUser message rather than the original one.
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Both failure kinds go through one throw so that they reach the same catch
                    // block and the same error conversion as exceptions from the business layer.
                    if (exUtility != null)
                    {
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                // Clears the success payload so that GetResult receives only the error whenever
                // anything in the try block throws.
                strSuccessResult = null;
                // Every exception type is converted the same way, including the ones built above
                // from UserInfoConstants messages and any thrown by CreateCustom or the
                // serializer.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            // Single exit point: success, a caught error and the case where a check returned false
            // all return through GetResult.
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Update StockReasonMAS.
        /// </summary>
        /// <param name="objStockReasonMAS">StockReasonMASDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockReasonMAS([FromBody] StockReasonMASDTO objStockReasonMAS)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // Same gate as Create: a false from either check skips validation and the business
                // call, and the response is built from two nulls.
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockReasonMAS != null)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // The DTO is the only input passed to UpdateCustom, so any
                            // identification of the record to change has to travel inside the
                            // request body.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.UpdateCustom(objStockReasonMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The authorization result is discarded in favour of a fixed
                        // NotAuthenticatedUser message, as in Create.
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exUtility != null)
                    {
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                strSuccessResult = null;
                // Business-layer exceptions from UpdateCustom end up here as well and are returned
                // as an ErrorInfo instead of escaping the action.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// Reached by GET PlatformCoreServices/Inventory/StockReasonMAS/List. It takes no paging or
        /// filter parameters and returns whatever ListCustom yields.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            StockReasonMASDTO objStockReasonMAS = null;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockReasonMAS == null)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // Serialized with Newtonsoft's default settings rather than
                            // Utility.JsonSettings(), so this action's JSON formatting can differ
                            // from the other actions.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.ListCustom());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exUtility != null)
                    {
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                strSuccessResult = null;
                // Any exception from ListCustom or the serializer is reported through the same
                // ErrorInfo path as the authorization failures.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Get StockReasonMAS By Id.
        /// </summary>
        /// <param name="id">int.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            StockReasonMASDTO objStockReasonMAS = null;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // Zero and negative ids are rejected before any business call. For
                        // example, ?id=0, or a request with no id at all (which binds to the int
                        // default 0), yields InvalidRequest.
                        if (id > 0)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // GetByIdCustom's return value is serialized as is; if it returns
                            // null, JsonConvert produces the text null.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.GetByIdCustom(id), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exUtility != null)
                    {
                        // An invalid id and a failed authorization both reach the catch block
                        // through this throw.
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                strSuccessResult = null;
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Delete StockReasonMAS.
        /// </summary>
        /// <param name="Id">int.</param>
        /// <returns>Returns string.</returns>
        /// <exception cref="Exception">Throws exception if any errors.</exception>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // There is no else branch here, unlike GetById: an Id of 0 or less sets no
                        // exception, so DeleteCustom is not called and the action returns
                        // GetResult(null, null).
                        if (Id > 0)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // Registered with HttpDelete, so a call looks like DELETE
                            // .../StockReasonMAS/Delete?Id=5, and DeleteCustom receives 5.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exUtility != null)
                    {
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                strSuccessResult = null;
                // Errors raised inside DeleteCustom are converted here rather than reaching the
                // client as an unhandled exception.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To set the active status of StockReasonMAS.
        /// </summary>
        /// <param name="Id">int.</param>
        /// <param name="Status">bool.</param>
        /// <returns>Returns string.</returns>
        /// <exception cref="Exception">Throws exception if any errors.</exception>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockReasonMASBL objStockReasonMASBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // As in Delete, an Id of 0 or less skips the business call without raising
                        // an error.
                        if (Id > 0)
                        {
                            objStockReasonMASBL = new StockReasonMASBL();
                            // Status is forwarded unchecked together with the Id. For example, PUT
                            // .../Active?Id=7&Status=true passes (7, true), and if Status is
                            // omitted it binds to false.
                            strSuccessResult = JsonConvert.SerializeObject(objStockReasonMASBL.Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exUtility != null)
                    {
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                strSuccessResult = null;
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            // Returns the JSON from Active, or the converted error, through the same GetResult
            // used by every action in this controller.
            return Utility.GetResult(strSuccessResult, objError);
        }
    }
}

/*
 * Serves HTTP actions to create, update, list, fetch by id and delete StockTransactionHIS records,
 * each through a new StockTransactionHISBL and its Create, Update, List, GetById and Delete
 * methods. Each action reads the X-Auth-Token and SessionID headers, requires
 * Utility.IsAuthenticated and Utility.IsAuthorized to both return true, checks its input, and
 * serializes the business result to a JSON string with Newtonsoft. Validation and authorization
 * failures are thrown as exceptions, so a single catch block handles them together with business
 * errors, and Utility.GetErrorFromException converts them to an ErrorInfo. Each action returns
 * Utility.GetResult of the JSON text and that error.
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
    /// URLs take the form PlatformCoreServices/Inventory/StockTransactionHIS/ followed by the
    /// ActionName, for example .../StockTransactionHIS/Get?id=3. Ids come from the query string
    /// because the template has no placeholders.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockTransactionHISController : Controller
    {
        /// <summary>
        /// To Create StockTransactionHIS.
        /// </summary>
        /// <param name="objStockTransactionHIS">StockTransactionHISDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockTransactionHIS([FromBody] StockTransactionHISDTO objStockTransactionHIS)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            // Holds the serialized business result; it stays null on every path that does not
            // reach the business call.
            string strSuccessResult = null;
            // Filled only by the catch block, so it is non-null exactly when the try block threw.
            ErrorInfo objError = null;
            // Written by the two utility checks through their out parameters, then overwritten
            // with the validation or authorization exception to be thrown.
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockTransactionHISBL objStockTransactionHISBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized is evaluated only if IsAuthenticated returns true. If either
                // returns false, the block is skipped without an error being set, and GetResult
                // receives two nulls.
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // A request body that fails to bind leaves this parameter null, and that
                        // case becomes InvalidRequest.
                        if (objStockTransactionHIS != null)
                        {
                            objStockTransactionHISBL = new StockTransactionHISBL();
                            // The business Create result is serialized with Utility.JsonSettings,
                            // the same settings used by Update, Get and Delete here.
                            strSuccessResult = JsonConvert.SerializeObject(objStockTransactionHISBL.Create(objStockTransactionHIS), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The exception reported by the utility is replaced, so clients see only
                        // the NotAuthenticatedUser message.
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exUtility != null)
                    {
                        // Raising the exception here sends validation and authorization failures
                        // through the same conversion as business-layer exceptions.
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                // Ensures that a failure never returns a partial success payload alongside the
                // error.
                strSuccessResult = null;
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            // One return for all outcomes; the two arguments tell GetResult whether a result or an
            // error was produced.
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Update StockTransactionHIS.
        /// </summary>
        /// <param name="objStockTransactionHIS">StockTransactionHISDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockTransactionHIS([FromBody] StockTransactionHISDTO objStockTransactionHIS)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockTransactionHISBL objStockTransactionHISBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // Same two-step header check as Create; when either returns false, nothing below
                // runs and the response carries neither a result nor an error.
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockTransactionHIS != null)
                        {
                            objStockTransactionHISBL = new StockTransactionHISBL();
                            // Only the DTO is passed to the business Update, so the request body
                            // must carry whatever identifies the row to change. Like Update, it is
                            // mapped to HttpPost, not HttpPut.
                            strSuccessResult = JsonConvert.SerializeObject(objStockTransactionHISBL.Update(objStockTransactionHIS), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // A non-null out exception from the checks becomes a fixed
                        // NotAuthenticatedUser message.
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
                // Exceptions from the business Update are reported as an ErrorInfo rather than
                // propagating out of the action.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// Reached by GET .../StockTransactionHIS/List. It has no paging or filter parameters and
        /// returns everything the business List produces.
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
            StockTransactionHISDTO objStockTransactionHIS = null;
            IStockTransactionHISBL objStockTransactionHISBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockTransactionHIS == null)
                        {
                            objStockTransactionHISBL = new StockTransactionHISBL();
                            // Uses Newtonsoft's default settings, not Utility.JsonSettings(), so
                            // the formatting of the list may differ from the single-record
                            // responses.
                            strSuccessResult = JsonConvert.SerializeObject(objStockTransactionHISBL.List());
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
                // Errors from the business List or the serializer take the same ErrorInfo path as
                // the header-check failures.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Get StockTransactionHIS By Id.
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
            StockTransactionHISDTO objStockTransactionHIS = null;
            IStockTransactionHISBL objStockTransactionHISBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // An id of 0 or less, including a missing id that binds to 0, raises
                        // InvalidRequest before the business layer is called.
                        if (id > 0)
                        {
                            objStockTransactionHISBL = new StockTransactionHISBL();
                            // The GetById result is serialized as returned; a null result becomes
                            // the JSON text null.
                            strSuccessResult = JsonConvert.SerializeObject(objStockTransactionHISBL.GetById(id), Utility.JsonSettings());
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
                        // Invalid ids and authorization failures both leave the try block through
                        // this throw.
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
        /// To Delete StockTransactionHIS.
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
            IStockTransactionHISBL objStockTransactionHISBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // This check has no else branch, so an Id of 0 or less produces no error
                        // and skips the business call, and the action returns GetResult(null,
                        // null).
                        if (Id > 0)
                        {
                            objStockTransactionHISBL = new StockTransactionHISBL();
                            // Called by DELETE .../StockTransactionHIS/Delete?Id=9, which passes 9
                            // to the business Delete and serializes whatever it returns.
                            strSuccessResult = JsonConvert.SerializeObject(objStockTransactionHISBL.Delete(Id), Utility.JsonSettings());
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
                // Failures inside the business Delete are turned into an ErrorInfo here.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            // Same single exit point as the other actions, returning either the serialized Delete
            // result or the error.
            return Utility.GetResult(strSuccessResult, objError);
        }
    }
}

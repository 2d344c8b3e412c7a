/*
 * Serves HTTP actions to create, update, list by date range and page, fetch by id and delete
 * StockWithoutAuthTM records through a new StockWithoutAuthTMBL per request. Every action still
 * reads the X-Auth-Token and SessionID headers and requires Utility.IsAuthenticated and
 * Utility.IsAuthorized to return true before any input check or business call. Business results
 * are serialized to JSON with Newtonsoft and Utility.JsonSettings. Any failure, whether raised
 * here as an exception or thrown by the business layer, is caught and converted to an ErrorInfo.
 * Each action returns Utility.GetResult of the JSON text and that error.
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
    /// The [action] token takes each ActionName verbatim, so Create maps to
    /// PlatformCoreServices/Inventory/StockWithoutAuthTM/Create. Parameters are bound from the
    /// query string because the template has no placeholders.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockWithoutAuthTMController : Controller
    {
        /// <summary>
        /// To Create StockWithoutAuthTM.
        /// </summary>
        /// <param name="objStockWithoutAuthTM">StockWithoutAuthTMDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockWithoutAuthTM([FromBody] StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            // Stays null unless the business call completes; it is the success argument passed to
            // GetResult.
            string strSuccessResult = null;
            // Set only inside the catch block, so a non-null value marks a failed request.
            ErrorInfo objError = null;
            // Carries the out value from the header checks and is later reassigned to the
            // validation or authorization exception to throw.
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockWithoutAuthTMBL objStockWithoutAuthTMBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized runs only when IsAuthenticated returns true. A false from either
                // skips the block without setting an error, so GetResult receives null for both
                // arguments.
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // A body that does not bind to a StockWithoutAuthTMDTO arrives as null and
                        // is rejected as InvalidRequest.
                        if (objStockWithoutAuthTM != null)
                        {
                            objStockWithoutAuthTMBL = new StockWithoutAuthTMBL();
                            // The business Create result is serialized with the shared
                            // Utility.JsonSettings.
                            strSuccessResult = JsonConvert.SerializeObject(objStockWithoutAuthTMBL.Create(objStockWithoutAuthTM), Utility.JsonSettings());
                        }
                        else
                        {
                            exUtility = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The utility's own exception is replaced, so the client sees only the
                        // NotAuthenticatedUser message.
                        exUtility = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exUtility != null)
                    {
                        // Raising it here lets one catch block handle both failures raised by this
                        // code and business-layer exceptions.
                        throw exUtility;
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                // Clears any success payload so the response carries only the error.
                strSuccessResult = null;
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Update StockWithoutAuthTM.
        /// </summary>
        /// <param name="objStockWithoutAuthTM">StockWithoutAuthTMDTO.</param>
        /// <returns>The message.</returns>
        /// <exception cref="System.Exception">If any Exceptions.</exception>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockWithoutAuthTM([FromBody] StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            IStockWithoutAuthTMBL objStockWithoutAuthTMBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // Same header gate as Create; if either check returns false, validation and the
                // business call are skipped and both GetResult arguments stay null.
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockWithoutAuthTM != null)
                        {
                            objStockWithoutAuthTMBL = new StockWithoutAuthTMBL();
                            // The business Update gets only the DTO, so the record to change must
                            // be identified from the body's contents; the action is bound to
                            // HttpPost.
                            strSuccessResult = JsonConvert.SerializeObject(objStockWithoutAuthTMBL.Update(objStockWithoutAuthTM), Utility.JsonSettings());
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
                // Exceptions from the business Update end up here and are returned as an
                // ErrorInfo.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// The slashes in this ActionName become literal path text, giving GET
        /// .../StockWithoutAuthTM/List/StartDate/EndDate/PageNum/PageSize. Its four arguments are
        /// read from the query string, for example ?pageNum=2&amp;pageSize=20 plus both dates.
        /// Omitted values take their defaults: DateTime.MinValue for the dates and 0 for the
        /// numbers.
        /// </summary>
        [HttpGet]
        [ActionName("List/StartDate/EndDate/PageNum/PageSize")]
        public string List(DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            string strUserInfoResult = UserInfoConstants.Failure;
            string strSuccessResult = null;
            ErrorInfo objError = null;
            Exception exUtility = null;
            string strToken = string.Empty, strSessionId = string.Empty;
            StockWithoutAuthTMDTO objStockWithoutAuthTM = null;
            IStockWithoutAuthTMBL objStockWithoutAuthTMBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        if (objStockWithoutAuthTM == null)
                        {
                            objStockWithoutAuthTMBL = new StockWithoutAuthTMBL();
                            // The dates and page values are not range-checked here, so zero or
                            // negative pages and an end date before the start date all go straight
                            // to the business List. Unlike the parameterless List actions in the
                            // other controllers, this one serializes with Utility.JsonSettings.
                            strSuccessResult = JsonConvert.SerializeObject(objStockWithoutAuthTMBL.List(startDate, endDate, pageNum, pageSize), Utility.JsonSettings());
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
                // Errors from the paged business List are converted the same way as the
                // header-check failures.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            return Utility.GetResult(strSuccessResult, objError);
        }

        /// <summary>
        /// To Get StockWithoutAuthTM By Id.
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
            StockWithoutAuthTMDTO objStockWithoutAuthTM = null;
            IStockWithoutAuthTMBL objStockWithoutAuthTMBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // Ids of 0 or less, including an omitted id that binds to 0, are rejected
                        // as InvalidRequest before the business call.
                        if (id > 0)
                        {
                            objStockWithoutAuthTMBL = new StockWithoutAuthTMBL();
                            // The GetById result is serialized unchanged; a null result becomes
                            // the JSON text null.
                            strSuccessResult = JsonConvert.SerializeObject(objStockWithoutAuthTMBL.GetById(id), Utility.JsonSettings());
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
                        // An invalid id or a failed authorization leaves the try block through
                        // this single throw.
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
        /// To Delete StockWithoutAuthTM.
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
            IStockWithoutAuthTMBL objStockWithoutAuthTMBL = null;
            try
            {
                strToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strToken, strSessionId, out exUtility) && Utility.IsAuthorized(strToken, strSessionId, out exUtility))
                {
                    if (exUtility == null)
                    {
                        // There is no else branch, so an Id of 0 or less sets no error and the
                        // business Delete is skipped, and the action returns GetResult(null,
                        // null).
                        if (Id > 0)
                        {
                            objStockWithoutAuthTMBL = new StockWithoutAuthTMBL();
                            // A call such as DELETE .../StockWithoutAuthTM/Delete?Id=4 passes 4 to
                            // the business Delete and serializes its result.
                            strSuccessResult = JsonConvert.SerializeObject(objStockWithoutAuthTMBL.Delete(Id), Utility.JsonSettings());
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
                // Failures raised inside the business Delete are reported as an ErrorInfo here.
                objError = Utility.GetErrorFromException(ExceptionInfo);
            }
            // All outcomes of Delete, including the skipped call for a non-positive Id, return
            // through GetResult.
            return Utility.GetResult(strSuccessResult, objError);
        }
    }
}

/*
 * Serves stock-out authorization records through five HTTP actions: create, update, paged list,
 * get by id and delete. Every action runs the same pipeline. The X-Auth-Token and SessionID
 * headers are checked by Utility.IsAuthenticated and then Utility.IsAuthorized. The action then
 * applies its input check, calls a new StockOutAuthorizationTMBL, and serializes the returned
 * value with Utility.JsonSettings(). Exceptions thrown inside the try, whether built locally or
 * raised by the business layer, are converted by Utility.GetErrorFromException. The action returns
 * the string that Utility.GetResult builds from the data and error pair.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System.Runtime.Serialization.Json;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// After token substitution, the paged list is reached at
    /// PlatformCoreServices/Inventory/StockOutAuthorizationTM/List/StartDate/EndDate/PageNum/PageSize,
    /// and a single record at PlatformCoreServices/Inventory/StockOutAuthorizationTM/Get?id=7.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockOutAuthorizationTMController : Controller
    {
        /// <summary>
        /// Adds a stock-out authorization from the JSON body. [FromBody] means the DTO is read only
        /// from the request body, and a null parameter stops the call with InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockOutAuthorizationTM([FromBody] StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            string _result = UserInfoConstants.Failure;
            string _SOAuth = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutAuthorizationTMBL objStockOutAuthorizationTMBL = null;

            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                // Order matters here. Authentication is tested first and authorization only if it
                // succeeds, and the next block inspects the out exception left by whichever check
                // ran last.
                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false ||  Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {
                }
                else
                {
                    // Even when both checks return true, a non-null exception left in the out
                    // variable marks the caller as unauthenticated.
                    if (_operationException == null)
                    {
                        if (objStockOutAuthorizationTM != null)
                        {
                            objStockOutAuthorizationTMBL = new StockOutAuthorizationTMBL();
                            // A new business object is created per call; the controller holds no
                            // instance of it between requests.
                            _SOAuth = JsonConvert.SerializeObject(objStockOutAuthorizationTMBL.Create(objStockOutAuthorizationTM), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // This single throw covers both the InvalidRequest and the
                    // NotAuthenticatedUser cases. It moves them into the catch so they reach the
                    // client as an ErrorInfo.
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SOAuth = null;
                // GetErrorFromException turns any exception caught here into the ErrorInfo passed
                // to GetResult, including exceptions from Create or from serialization.
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SOAuth, _error);
        }

        /// <summary>
        /// Differs from Create only in the business call. The body must still be non-null, and
        /// whatever Update returns is serialized as the response.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockOutAuthorizationTM([FromBody] StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            string _result = UserInfoConstants.Failure;
            string _SOAuth = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;

            IStockOutAuthorizationTMBL objStockOutAuthorizationTMBL = null;
            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {
                }
                else
                {
                    if (_operationException == null)
                    {
                        if (objStockOutAuthorizationTM != null)
                        {
                            objStockOutAuthorizationTMBL = new StockOutAuthorizationTMBL();
                            // The Update result is serialized inside the try, so a serialization
                            // failure is reported like any other error.
                            _SOAuth = JsonConvert.SerializeObject(objStockOutAuthorizationTMBL.Update(objStockOutAuthorizationTM), Utility.JsonSettings());

                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SOAuth = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SOAuth, _error);
        }
        /// <summary>
        /// Dates and paging numbers come from the query string or form, because the action name
        /// holds only literal segments. For example, pageNum=1 with pageSize=50 is forwarded
        /// unchanged to StockOutAuthorizationTMBL.List together with the two dates.
        /// </summary>
        [HttpGet]
        [ActionName("List/StartDate/EndDate/PageNum/PageSize")]
        public string List(DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            string _result = UserInfoConstants.Failure;
            string _SOAuth = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockOutAuthorizationTMDTO objStockOutAuthorizationTM = null;
            IStockOutAuthorizationTMBL objStockOutAuthorizationTMBL = null;

            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    if (_operationException == null)
                    {
                        if (objStockOutAuthorizationTM == null)
                        {
                            objStockOutAuthorizationTMBL = new StockOutAuthorizationTMBL();
                            // List receives the four values exactly as bound; the controller does
                            // not check the order of the dates or the range of the page values.
                            _SOAuth = JsonConvert.SerializeObject(objStockOutAuthorizationTMBL.List(startDate,endDate, pageNum, pageSize), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SOAuth = null;
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SOAuth, _error);
        }

        /// <summary>
        /// Fetches one authorization by id. Only positive ids reach the business layer, so id=0, a
        /// negative id or an id that fails to bind yields InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string _result = UserInfoConstants.Failure;
            string _SOAuth = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockOutAuthorizationTMDTO objStockOutAuthorizationTM = null;
            IStockOutAuthorizationTMBL objStockOutAuthorizationTMBL = null;
            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    if (_operationException == null)
                    {
                        if (id > 0)
                        {
                            objStockOutAuthorizationTMBL = new StockOutAuthorizationTMBL();
                            _SOAuth = JsonConvert.SerializeObject(objStockOutAuthorizationTMBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                // The data is reset so a failed lookup returns only the error.
                _SOAuth = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SOAuth, _error);
        }

        /// <summary>
        /// An HTTP DELETE to PlatformCoreServices/Inventory/StockOutAuthorizationTM/Delete?Id=n
        /// goes through StockOutAuthorizationTMBL.Delete, and the serialized return value becomes
        /// the response data.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string _result = UserInfoConstants.Failure;
            string _SOAuth = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutAuthorizationTMBL objStockOutAuthorizationTMBL = null;

            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    if (_operationException == null)
                    {
                        if (Id > 0)
                        {
                            objStockOutAuthorizationTMBL = new StockOutAuthorizationTMBL();
                            _SOAuth = JsonConvert.SerializeObject(objStockOutAuthorizationTMBL.Delete(Id), Utility.JsonSettings());
                        }

                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SOAuth = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SOAuth, _error);
        }

    }
}

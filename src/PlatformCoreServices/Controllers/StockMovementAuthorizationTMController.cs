/*
 * Exposes stock movement authorization records over HTTP through five actions: create, update,
 * paged list, get by id and delete. Each action returns a plain string rather than an action
 * result. Every action reads the X-Auth-Token and SessionID headers, passes them to
 * Utility.IsAuthenticated and then Utility.IsAuthorized, and applies its own input check. It then
 * creates a fresh StockMovementAuthorizationTMBL and serializes that object's return value with
 * Newtonsoft.Json and Utility.JsonSettings(). Exceptions thrown inside the try block are caught in
 * the same action and turned into an ErrorInfo, so success and failure both leave through
 * Utility.GetResult. The controller has no fields, so each action works only on its own locals.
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
    /// ASP.NET Core replaces [controller] with the class name minus its Controller suffix, and
    /// [action] with each ActionName. Create is therefore served at
    /// PlatformCoreServices/Inventory/StockMovementAuthorizationTM/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockMovementAuthorizationTMController : Controller
    {
        /// <summary>
        /// Inserts the posted record through StockMovementAuthorizationTMBL.Create. A body that is
        /// absent or cannot be bound leaves the parameter null, and the call is then rejected with
        /// InvalidRequest before the business layer is reached.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockMovementAuthorizationTM([FromBody] StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {
            string _result = UserInfoConstants.Failure;
            string _SMAuthTM = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockMovementAuthorizationTMBL objStockMovementAuthorizationTMBL = null;

            try
            {
                // Headers are read from the current Request on every call, so each request is
                // checked on its own and the controller keeps no login state between calls.
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                // The || short-circuits, so IsAuthorized runs only after IsAuthenticated returns
                // true. Both write the same out variable, so the exception inspected next comes
                // from IsAuthorized whenever it ran.
                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    // Two true results are not enough on their own: if the out exception is still
                    // non-null, the caller is treated as unauthenticated and a
                    // NotAuthenticatedUser exception is raised instead.
                    if (_operationException == null)
                    {
                        if (objStockMovementAuthorizationTM != null)
                        {
                            objStockMovementAuthorizationTMBL = new StockMovementAuthorizationTMBL();
                            // Serialization happens inside the try, so a serialization error is
                            // reported through the same catch as an error from the business layer.
                            _SMAuthTM = JsonConvert.SerializeObject(objStockMovementAuthorizationTMBL.Create(objStockMovementAuthorizationTM), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Throwing inside the try sends the locally built exception to the catch
                    // below. Validation and login failures therefore produce the same ErrorInfo
                    // shape as business-layer exceptions.
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                // The data is cleared so that a failed call hands GetResult only the error.
                _SMAuthTM = null;
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SMAuthTM, _error);
        }

        /// <summary>
        /// Follows the same flow as Create but calls StockMovementAuthorizationTMBL.Update. The
        /// controller checks only that the body is non-null and does not inspect any field of the
        /// record.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockMovementAuthorizationTM([FromBody] StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {
            string _result = UserInfoConstants.Failure;
            string _SMAuthTM = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockMovementAuthorizationTMBL objStockMovementAuthorizationTMBL = null;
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
                        if (objStockMovementAuthorizationTM != null)
                        {
                            objStockMovementAuthorizationTMBL = new StockMovementAuthorizationTMBL();
                            _SMAuthTM = JsonConvert.SerializeObject(objStockMovementAuthorizationTMBL.Update(objStockMovementAuthorizationTM), Utility.JsonSettings());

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
                _SMAuthTM = null;
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SMAuthTM, _error);
        }

        /// <summary>
        /// The ActionName contains slashes, so the route is
        /// PlatformCoreServices/Inventory/StockMovementAuthorizationTM/List/StartDate/EndDate/PageNum/PageSize,
        /// with those words as literal segments. The four parameters have no route placeholders, so
        /// they bind from the query string or form, for example ?pageNum=2&amp;pageSize=20 plus the
        /// two dates. Values that are missing bind to DateTime.MinValue and 0 and are passed on to
        /// List without checks.
        /// </summary>
        [HttpGet]
        [ActionName("List/StartDate/EndDate/PageNum/PageSize")]
        public string List(DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            string _result = UserInfoConstants.Failure;
            string _SMAuthTM = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM = null;
            IStockMovementAuthorizationTMBL objStockMovementAuthorizationTMBL = null;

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
                        if (objStockMovementAuthorizationTM == null)
                        {
                            objStockMovementAuthorizationTMBL = new StockMovementAuthorizationTMBL();
                            _SMAuthTM = JsonConvert.SerializeObject(objStockMovementAuthorizationTMBL.List(startDate,endDate, pageNum, pageSize), Utility.JsonSettings());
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
                _SMAuthTM = null;
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SMAuthTM, _error);
        }

        /// <summary>
        /// Returns one record by id. A missing or non-numeric id binds to 0, which fails the id
        /// &gt; 0 test and comes back as an InvalidRequest error.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string _result = UserInfoConstants.Failure;
            string _SMAuthTM = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM = null;
            IStockMovementAuthorizationTMBL objStockMovementAuthorizationTMBL = null;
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
                            objStockMovementAuthorizationTMBL = new StockMovementAuthorizationTMBL();
                            _SMAuthTM = JsonConvert.SerializeObject(objStockMovementAuthorizationTMBL.GetById(id), Utility.JsonSettings());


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
                _SMAuthTM = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SMAuthTM, _error);
        }

        /// <summary>
        /// Removes the record with the given Id through StockMovementAuthorizationTMBL.Delete, and
        /// whatever Delete returns is serialized as the response data.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string _result = UserInfoConstants.Failure;
            string _SMAuthTM = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockMovementAuthorizationTMBL objStockMovementAuthorizationTMBL = null;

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
                            objStockMovementAuthorizationTMBL = new StockMovementAuthorizationTMBL();
                            _SMAuthTM = JsonConvert.SerializeObject(objStockMovementAuthorizationTMBL.Delete(Id), Utility.JsonSettings());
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
                _SMAuthTM = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SMAuthTM, _error);
        }
    }
}

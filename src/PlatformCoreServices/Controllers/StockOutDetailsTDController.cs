/*
 * Handles stock-out detail lines over HTTP. Three create actions each take a JSON list of
 * StockOutDetailsTDDTO and call a different StockOutDetailsTDBL method: CreateCustom,
 * CreateHMSStockOutDetailsTD or CreateStockOutDetailsByBilling. The other actions update one line,
 * list all lines, get one by id, and delete in two variants. Each action reads the X-Auth-Token
 * and SessionID headers, runs Utility.IsAuthenticated and then Utility.IsAuthorized, applies its
 * input check and serializes the business result to JSON. Exceptions in the try block are
 * converted with Utility.GetErrorFromException, and every action returns the string
 * Utility.GetResult builds from the data and error.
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
    /// Routes resolve as PlatformCoreServices/Inventory/StockOutDetailsTD/ followed by the
    /// ActionName. The billing create is therefore posted to
    /// PlatformCoreServices/Inventory/StockOutDetailsTD/CreateStockOutDetailsByBilling, because its
    /// ActionName, not its method name, fills [action].
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockOutDetailsTDController : Controller
    {
        /// <summary>
        /// Accepts a JSON array and passes it to StockOutDetailsTDBL.CreateCustom as one batch.
        /// Only a null list is rejected, so an empty array [] still reaches the business layer.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockOutDetailsTD([FromBody] List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
            try
            {
                // Headers are read from the current Request on each call, so the controller holds
                // no login state between requests.
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                // IsAuthorized is evaluated only when IsAuthenticated returns true. It overwrites
                // the shared out exception, so the check below sees the last value written.
                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    // Both checks passing with a non-null out exception still counts as not
                    // authenticated.
                    if (_operationException == null)
                    {
                        if (objStockOutDetailsTD != null)
                        {
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            // The batch result is serialized inside the try, so a failure in
                            // CreateCustom or in serialization ends in the catch.
                            _SODetailsTD = JsonConvert.SerializeObject(new StockOutDetailsTDBL().CreateCustom(objStockOutDetailsTD), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Throwing the locally built exception here is how InvalidRequest and
                    // NotAuthenticatedUser reach the catch and become an ErrorInfo.
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SODetailsTD = null;
                // Reached by locally thrown and business-layer exceptions alike; the data is
                // dropped so only the error is returned.
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Follows the same list-in flow as Create, but hands the lines to
        /// CreateHMSStockOutDetailsTD. The action is reached at
        /// PlatformCoreServices/Inventory/StockOutDetailsTD/CreateHMSStockOutDetailsTD.
        /// </summary>
        [HttpPost]
        [ActionName("CreateHMSStockOutDetailsTD")]
        public string CreateHMSStockOutDetailsTD([FromBody] List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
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
                        // A null list, from a missing or unbindable body, is rejected; an empty
                        // list is not.
                        if (objStockOutDetailsTD != null)
                        {
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            // The whole list goes to the HMS create in one call, and its return
                            // value, serialized with Utility.JsonSettings(), becomes the response
                            // data.
                            _SODetailsTD = JsonConvert.SerializeObject(new StockOutDetailsTDBL().CreateHMSStockOutDetailsTD(objStockOutDetailsTD), Utility.JsonSettings());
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
                _SODetailsTD = null;
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Creates detail lines from billing input through CreateStockOutDetailsByBilling. The
        /// ActionName, not this method's name, forms the URL. Renaming the method leaves the route
        /// unchanged, while changing the ActionName changes the path callers must use.
        /// </summary>
        [HttpPost]
        [ActionName("CreateStockOutDetailsByBilling")]
        public string CreateStockOutDetailsTDCustom([FromBody] List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
            try
            {
                _xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _xSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_xAuthToken, _xSessionID, out _operationException) == false || Utility.IsAuthorized(_xAuthToken, _xSessionID, out _operationException) == false)
                {

                }
                else
                {
                    // After both checks pass, a non-null out exception from IsAuthorized is
                    // treated as an unauthenticated user rather than passed on as reported.
                    if (_operationException == null)
                    {
                        if (objStockOutDetailsTD != null)
                        {
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            _SODetailsTD = JsonConvert.SerializeObject(new StockOutDetailsTDBL().CreateStockOutDetailsByBilling(objStockOutDetailsTD), Utility.JsonSettings());
                        }
                        else
                            _operationException = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _operationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Validation and authentication exceptions built above are thrown here, so
                    // they follow the same catch path as a failure in
                    // CreateStockOutDetailsByBilling.
                    if (_operationException != null)
                        throw _operationException;
                }
            }
            catch (Exception _ex)
            {
                _SODetailsTD = null;
                // Any exception from the billing create is turned into the error returned to the
                // caller, with no data alongside it.
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Unlike the create actions, Update takes a single StockOutDetailsTDDTO object. A JSON
        /// array posted here cannot bind to the parameter, which is then null and rejected as
        /// InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockOutDetailsTD([FromBody] StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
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
                        // Only a null object is rejected; the controller does not inspect the
                        // line's fields before calling Update.
                        if (objStockOutDetailsTD != null)
                        {
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            // The update result is serialized with Utility.JsonSettings() before
                            // GetResult wraps it.
                            _SODetailsTD = JsonConvert.SerializeObject(objStockOutDetailsTDBL.Update(objStockOutDetailsTD), Utility.JsonSettings());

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
                // Clearing the data keeps a failed update from returning a payload together with
                // its error.
                _SODetailsTD = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Returns every detail line from StockOutDetailsTDBL.List, with no paging or filter
        /// parameters.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockOutDetailsTDDTO objStockOutDetailsTD = null;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;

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
                        if (objStockOutDetailsTD == null)
                        {
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            // Unlike the other actions, this call passes no
                            // Utility.JsonSettings(), so Newtonsoft.Json's default settings shape
                            // the list output.
                            _SODetailsTD = JsonConvert.SerializeObject(objStockOutDetailsTDBL.List());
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
                _SODetailsTD = null;
                // A failure while listing or serializing returns an ErrorInfo and no data.
                _error = Utility.GetErrorFromException(_ex);

            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Looks up one detail line. The id is bound from the query string or form, for example
        /// PlatformCoreServices/Inventory/StockOutDetailsTD/Get?id=15. A value of 0 or below,
        /// including an absent id, is answered with InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            StockOutDetailsTDDTO objStockOutDetailsTD = null;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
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
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            _SODetailsTD = JsonConvert.SerializeObject(objStockOutDetailsTDBL.GetById(id), Utility.JsonSettings());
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
                _SODetailsTD = null;
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// An HTTP DELETE to PlatformCoreServices/Inventory/StockOutDetailsTD/Delete?Id=n removes
        /// one line through StockOutDetailsTDBL.Delete and returns its serialized result.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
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
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            _SODetailsTD = JsonConvert.SerializeObject(objStockOutDetailsTDBL.Delete(Id), Utility.JsonSettings());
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
                _SODetailsTD = null;
                // Failures from Delete, including ones raised by the business layer, come back as
                // an ErrorInfo with no data.
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SODetailsTD, _error);
        }

        /// <summary>
        /// Shares Delete's checks and parameter but calls StockOutDetailsTDBL.DeleteCustom, and is
        /// reached at PlatformCoreServices/Inventory/StockOutDetailsTD/DeleteCustom. The two routes
        /// differ only in the action segment.
        /// </summary>
        [HttpDelete]
        [ActionName("DeleteCustom")]
        public string DeleteCustom(int Id)
        {
            string _result = UserInfoConstants.Failure;
            string _SODetailsTD = null;
            var _error = (ErrorInfo)null;
            Exception _operationException = null;
            string _xAuthToken = string.Empty;
            string _xSessionID = string.Empty;
            IStockOutDetailsTDBL objStockOutDetailsTDBL = null;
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
                            objStockOutDetailsTDBL = new StockOutDetailsTDBL();
                            // The DeleteCustom result is serialized inside the try, so any failure
                            // in it is reported through the catch below.
                            _SODetailsTD = JsonConvert.SerializeObject(new StockOutDetailsTDBL().DeleteCustom(Id), Utility.JsonSettings());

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
                _SODetailsTD = null;
                // The data is cleared so GetResult receives only the error when DeleteCustom or
                // its serialization fails.
                _error = Utility.GetErrorFromException(_ex);
            }
            return Utility.GetResult(_SODetailsTD, _error);
        }
    }
}

/*
 * Exposes pack-size records over HTTP. Each action reads the X-Auth-Token and SessionID headers
 * and requires both Utility.IsAuthenticated and Utility.IsAuthorized to return true. It then
 * validates its input, calls a new PackSizeMASBL and serializes the business-layer result to JSON
 * with Json.NET. Validation and authentication failures become exceptions thrown inside the try
 * block, so one catch turns them, along with any business or serialization error, into an
 * ErrorInfo. Each action ends by passing ResultData and objErrorInfo to Utility.GetResult, whose
 * string is what the caller receives.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// ActionName replaces the method name in the route, so CreatePackSizeMAS answers at
    /// PlatformCoreServices/Inventory/PackSizeMAS/Create and GetById at
    /// PlatformCoreServices/Inventory/PackSizeMAS/Get.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class PackSizeMASController : Controller
    {
        string ResultString = UserInfoConstants.Failure;
        /// <summary>
        /// ResultData and objErrorInfo carry an action's outcome to GetResult; both start null and
        /// stay null on any path that sets neither.
        /// </summary>
        string ResultData = null;
        ErrorInfo objErrorInfo = null;
        /// <summary>
        /// Filled through the out parameters of the auth checks, then reused to signal validation
        /// failures before it is thrown.
        /// </summary>
        Exception _exception = null;
        string authToken = string.Empty;
        string sessionID = string.Empty;
        IPackSizeMASBL objPackSizeMASBL = null;

        [HttpPost]
        [ActionName("Create")]
        public string CreatePackSizeMAS([FromBody] PackSizeMASDTO objPackSizeMAS)
        {
            // Any exception raised in this block, whether thrown here or by PackSizeMASBL or
            // Json.NET, is caught below and reported through ErrorInfo instead of reaching the
            // framework.
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // The && short-circuits, so IsAuthorized runs only when IsAuthenticated returns
                // true; both write _exception, so after a true result the value seen is the one
                // IsAuthorized left. If either check returns false, nothing inside runs and
                // GetResult receives null data and a null error.
                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    // A non-null _exception after both checks pass is replaced by a
                    // NotAuthenticatedUser exception, so the caller sees that message rather than
                    // the one the check produced.
                    if (_exception == null)
                    {
                        // A null body is turned into an InvalidRequest error and never reaches
                        // CreateCustom.
                        if (objPackSizeMAS != null)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            // The value returned by CreateCustom is serialized with
                            // Utility.JsonSettings() and kept as the success payload.
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().CreateCustom(objPackSizeMAS), Utility.JsonSettings());
                        }
                        else
                            _exception = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Throwing here sends authentication and validation failures down the same
                    // catch path as business-layer errors.
                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                // ResultData is cleared so that on every failure path GetResult receives only the
                // error.
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }

        /// <summary>
        /// Same flow as Create, but the DTO goes to UpdateCustom through a POST to
        /// .../PackSizeMAS/Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdatePackSizeMAS([FromBody] PackSizeMASDTO objPackSizeMAS)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        if (objPackSizeMAS != null)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().UpdateCustom(objPackSizeMAS), Utility.JsonSettings());
                        }
                        else
                            _exception = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }


        /// <summary>
        /// Returns ListCustom's result serialized with Json.NET defaults, because no
        /// Utility.JsonSettings() is passed here, unlike the other actions.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        PackSizeMASDTO objPackSizeMAS = null;

                        if (objPackSizeMAS == null)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().ListCustom());
                        }
                        else
                            _exception = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }
        
        /// <summary>
        /// id comes from the request, for example .../PackSizeMAS/Get?id=5.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        PackSizeMASDTO objPackSizeMAS = null;

                        // Only positive ids reach GetByIdCustom; id=0 or id=-1 throws
                        // InvalidRequest and the caller gets an error result.
                        if (id > 0)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().GetByIdCustom(id), Utility.JsonSettings());
                        }
                        else
                            _exception = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }

        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        // There is no else branch for an Id of zero or less: no exception is set,
                        // ResultData stays null, and GetResult receives null for both data and
                        // error.
                        if (Id > 0)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().DeleteCustom(Id), Utility.JsonSettings());
                        }                        
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }

        /// <summary>
        /// HTTP PUT that passes Id and the Status flag to PackSizeMASBL.Active, for example
        /// Id=7&amp;Status=false; as in Delete, a non-positive Id yields null data and no error.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        if (Id > 0)
                        {
                            objPackSizeMASBL = new PackSizeMASBL();
                            ResultData = JsonConvert.SerializeObject(new PackSizeMASBL().Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                ResultData = null;
                objErrorInfo = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(ResultData, objErrorInfo);
        }
    }
}

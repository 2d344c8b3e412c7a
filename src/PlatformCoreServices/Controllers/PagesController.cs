/*
 * Serves page records over HTTP through PagesBL. Each action reads the X-Auth-Token and SessionID
 * headers, checks them with Utilities.IsAuthenticated only, validates its input and serializes the
 * business-layer result with Json.NET. Authentication and validation failures are thrown inside
 * the try block and, like any error from PagesBL, converted by the catch into an ErrorInfo. Every
 * action returns the string built by Utilities.GetResult from ResultData and objErrorInfo.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes resolve to PlatformCoreServices/Inventory/Pages/{action}; for example, a POST to
    /// .../Pages/Create reaches CreatePages.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class PagesController : Controller
    {
        string ResultString = UserInfoConstants.Failure;
        /// <summary>
        /// Per-action outcome handed to GetResult; both stay null on any path that sets neither.
        /// </summary>
        string ResultData = null;
        ErrorInfo objErrorInfo = null;
        Exception _exception = null;
        string authToken = string.Empty;
        string sessionID = string.Empty;
        /// <summary>
        /// Created in each action, and in this controller it is the instance the business methods
        /// are called on.
        /// </summary>
        IPagesBL objPagesBL = null;

        [HttpPost]
        [ActionName("Create")]
        public string CreatePages([FromBody] PagesDTO objPages)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // Only authentication is checked here, with no IsAuthorized call; if
                // IsAuthenticated returns false the block is skipped and GetResult gets null data
                // and a null error.
                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    // A non-null _exception despite a true result is rethrown as
                    // NotAuthenticatedUser, so the caller sees that message instead of the one the
                    // check set.
                    if (_exception == null)
                    {
                        // A null PagesDTO body becomes an InvalidRequest error instead of reaching
                        // PagesBL.Create.
                        if (objPages != null)
                        {
                            objPagesBL = new PagesBL();
                            ResultData = JsonConvert.SerializeObject(objPagesBL.Create(objPages), Utilities.JsonSettings());
                        }
                        else
                            _exception = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        _exception = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Throwing lets the catch below build the ErrorInfo, the same path taken by
                    // exceptions from PagesBL or from serialization.
                    if (_exception != null)
                        throw (_exception);
                }
            }
            catch (Exception ex)
            {
                // On any failure the payload is dropped so that only the error reaches GetResult.
                ResultData = null;
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }

        /// <summary>
        /// Same flow as CreatePages, passing the DTO to PagesBL.Update through a POST to
        /// .../Pages/Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdatePages([FromBody] PagesDTO objPages)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        if (objPages != null)
                        {
                            objPagesBL = new PagesBL();
                            ResultData = JsonConvert.SerializeObject(objPagesBL.Update(objPages), Utilities.JsonSettings());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }


        /// <summary>
        /// Returns PagesBL.List() serialized with Json.NET defaults, since Utilities.JsonSettings()
        /// is not passed here.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        PagesDTO objPages = null;

                        if (objPages == null)
                        {
                            objPagesBL = new PagesBL();
                            ResultData = JsonConvert.SerializeObject(objPagesBL.List());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }

        /// <summary>
        /// Expects a positive id, for example .../Pages/Get?id=3; an id of 0 or less throws
        /// InvalidRequest and yields an error result.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        PagesDTO objPages = null;

                        if (id > 0)
                        {
                            objPagesBL = new PagesBL();
                            ResultData = JsonConvert.SerializeObject(objPagesBL.GetById(id), Utilities.JsonSettings());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }

        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        // When ID is 0 or negative no exception is raised, so ResultData and
                        // objErrorInfo both stay null and GetResult receives nulls.
                        if (ID > 0)
                        {
                            objPagesBL = new PagesBL();
                            ResultData = JsonConvert.SerializeObject(objPagesBL.Delete(ID), Utilities.JsonSettings());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }
    }
}

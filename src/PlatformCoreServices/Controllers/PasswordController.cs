/*
 * Handles password requests: changing a password, looking up a user by e-mail or by id, and
 * sending a forgot-password mail, each passed to PasswordBL and serialized to JSON. Every action
 * first reads the X-Auth-Token and SessionID headers and needs IsAuthenticated to return true, so
 * the forgot-password mail is sent only for a caller whose headers pass that check. Validation and
 * authentication failures are thrown inside the try block and turned into an ErrorInfo by the
 * catch, and each result goes back through GetResult.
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
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class PasswordController : Controller
    {
        string ResultString = UserInfoConstants.Failure;
        string ResultData = null;
        ErrorInfo objErrorInfo = null;
        Exception _exception = null;
        string authToken = string.Empty;
        string sessionID = string.Empty;
        /// <summary>
        /// Created in each action just before the single business call it serves.
        /// </summary>
        IPasswordBL objPasswordBL = null;

        [HttpPost]
        [ActionName("ChangePassword")]
        public string ChangePassword([FromBody] PasswordDTO objPassword)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // Authentication only; if it returns false nothing inside runs and GetResult
                // receives null data and a null error.
                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    // A non-null _exception after a successful check is replaced with a
                    // NotAuthenticatedUser exception.
                    if (_exception == null)
                    {
                        // A null PasswordDTO body is rejected as InvalidRequest before
                        // PasswordBL.ChangePassword is reached.
                        if (objPassword != null)
                        {
                            objPasswordBL = new PasswordBL();
                            ResultData = JsonConvert.SerializeObject(objPasswordBL.ChangePassword(objPassword), Utilities.JsonSettings());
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

        [HttpGet]
        [ActionName("GetUserMailId")]
        public string GetUserMailId(string EmailId)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {

                        // Null and empty strings are rejected as InvalidRequest; whitespace-only
                        // values pass this check and reach PasswordBL.
                        if (EmailId != null && EmailId != "")
                        {
                            objPasswordBL = new PasswordBL();
                            ResultData = JsonConvert.SerializeObject(objPasswordBL.GetUserMailId(EmailId), Utilities.JsonSettings());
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
        /// The only action in this controller that also calls IsAuthorized; both checks write
        /// _exception, and IsAuthorized runs only if IsAuthenticated returns true.
        /// </summary>
        [HttpGet]
        [ActionName("GetUserById")]
        public string GetUserById(int id)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out _exception) && Utility.IsAuthorized(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        LoginDTO objRoleFeature = null;
                        // Only positive ids reach PasswordBL.GetUserById; id=0 throws
                        // InvalidRequest and the caller gets an error result.
                        if (id > 0)
                        {
                            objPasswordBL = new PasswordBL();
                            ResultData = JsonConvert.SerializeObject(objPasswordBL.GetUserById(id), Utility.JsonSettings());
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
        /// Exposed as ForgotPasswordSendMail, so the route is .../Password/ForgotPasswordSendMail
        /// even though the method is named SendMail, and it still requires the authentication
        /// headers.
        /// </summary>
        [HttpPost]
        [ActionName("ForgotPasswordSendMail")]
        public string SendMail([FromBody] LoginCredentialDTO objLoginCredential)
        {
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(authToken, sessionID, out _exception))
                {
                    if (_exception == null)
                    {
                        // A null LoginCredentialDTO is rejected as InvalidRequest before any mail
                        // is sent.
                        if (objLoginCredential != null)
                        {
                            objPasswordBL = new PasswordBL();
                            ResultData = JsonConvert.SerializeObject(objPasswordBL.ForgotPasswordSendMail(objLoginCredential), Utilities.JsonSettings());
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
                // The payload is dropped so that GetResult reports only the error.
                ResultData = null;
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(ResultData, objErrorInfo);
        }
    }
}

/*
 * Serves login-related lookups: roles for an email and password pair, a result for a user id under
 * the GetLoginVerification action, and the roles and branches linked to a user, each through one
 * LoginBL method. Every action reads the X-Auth-Token and SessionID headers, requires
 * Utility.IsAuthenticated and Utility.IsAuthorized to pass, checks its main argument and
 * serializes the business result with Utility.JsonSettings(). Errors are gathered into one
 * Exception, thrown, caught and converted by Utility.GetErrorFromException, and the response text
 * always comes from Utility.GetResult.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using CoreDomain;

namespace PlatformCoreServices.Controllers
{
    #region Login Methods
    /// <summary>
    /// [controller] resolves to Login, so GetRoles, for example, is reached at GET
    /// PlatformCoreServices/Inventory/Login/GetRoles.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class LoginController : Controller
    {
     
        #region GetRoles 
        /// <summary>
        /// EmailId and Password are bound from the query string of a GET request. Only EmailId is
        /// checked, and only for null, which covers a missing key. Password is not checked and goes
        /// to LoginBL.GetRoles exactly as it was bound, including null.
        /// </summary>
        [HttpGet]
        [ActionName("GetRoles")]
        public string GetRoles(string EmailId,string Password)
        {
            string result = UserInfoConstants.Failure;
            string rtnstr = null;
            ErrorInfo errorInfo = null;
            Exception exp = null;
            string token = string.Empty;
            string sessionid = string.Empty;
            LoginDTO objLoginDTO = null;
            ILoginBL objGetRolesBL = null;

            try
            {
                // Convert.ToString turns an absent header into an empty string rather than null.
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionid = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized runs only if IsAuthenticated returns true, and its out value
                // overwrites the one from IsAuthenticated. If either check returns false, the
                // block is skipped and GetResult receives null for both arguments.
                if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
                {
                    if (exp is null)
                    {
                        if (EmailId is not null)
                        {
                            objGetRolesBL = new LoginBL();
                            rtnstr = JsonConvert.SerializeObject(objGetRolesBL.GetRoles(EmailId,Password), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Reached when both checks pass but leave an exception in exp. The caller
                        // sees only NotAuthenticatedUser, not that exception's message.
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp is not null)
                    {
                        // Throwing here sends validation and auth failures through the same catch
                        // as exceptions raised by LoginBL.
                        throw exp;
                    }
                }
            }
            catch (Exception ex)
            {
                rtnstr = null;
                // GetErrorFromException turns the caught exception into the ErrorInfo that is
                // returned in place of a payload.
                errorInfo = Utility.GetErrorFromException(ex);
            }
            // The action sets no status code of its own, so callers tell success from failure only
            // by the string that GetResult produces.
            return Utility.GetResult(rtnstr, errorInfo);
        }
        #endregion
        #region Login
        /// <summary>
        /// The URL action is GetLoginVerification even though the method is named Login. UserId
        /// must be 1 or more, so a call without ?UserId= binds 0 and is answered with the
        /// InvalidRequest error before LoginBL.Login runs.
        /// </summary>
        [HttpGet]
        [ActionName("GetLoginVerification")]
        public string Login(int UserId)
        {
            string result = UserInfoConstants.Failure;
            string rtnstr = null;
            ErrorInfo errorInfo = null;
            Exception exp = null;
            string token = string.Empty;
            string sessionid = string.Empty;
            LoginDTO objLoginDTO = null;
            ILoginBL objLoginBL = null;

            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
                {
                    if (exp is null)
                    {
                        if (UserId > 0)
                        {
                            objLoginBL = new LoginBL();
                            rtnstr = JsonConvert.SerializeObject(objLoginBL.Login(UserId), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp is not null)
                    {
                        throw exp;
                    }
                }
            }
            catch (Exception ex)
            {
                rtnstr = null;
                errorInfo = Utility.GetErrorFromException(ex);
     
            }
            return Utility.GetResult(rtnstr, errorInfo);
        }
        #endregion

        #region GetRolesByUserId 
        /// <summary>
        /// Only UserId is validated. BranchId is passed to LoginBL.GetRolesByUserId as bound, so
        /// leaving it out sends 0.
        /// </summary>
        [HttpGet]
        [ActionName("GetRolesByUserId")]
        public string GetRolesByUserId(int UserId,int BranchId)
        {
            string result = UserInfoConstants.Failure;
            string rtnstr = null;
            ErrorInfo errorInfo = null;
            Exception exp = null;
            string token = string.Empty;
            string sessionid = string.Empty;
            LoginDTO objLoginDTO = null;
            ILoginBL objGetRolesBL = null;

            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
                {
                    if (exp is null)
                    {
                        // UserId=0 or below skips the business call and produces InvalidRequest.
                        if (UserId > 0)
                        {
                            objGetRolesBL = new LoginBL();
                            rtnstr = JsonConvert.SerializeObject(objGetRolesBL.GetRolesByUserId(UserId,BranchId), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp is not null)
                    {
                        throw exp;
                    }
                }
            }
            catch (Exception ex)
            {
                rtnstr = null;
                errorInfo = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(rtnstr, errorInfo);
        }
        #endregion

        #region GetBranchesByUserId 
        /// <summary>
        /// Passes a positive UserId to LoginBL.GetBranchesByUserId and serializes the result with
        /// Utility.JsonSettings().
        /// </summary>
        [HttpGet]
        [ActionName("GetBranchesByUserId")]
        public string GetBranchesByUserId(int UserId)
        {
            string result = UserInfoConstants.Failure;
            string rtnstr = null;
            ErrorInfo errorInfo = null;
            Exception exp = null;
            string token = string.Empty;
            string sessionid = string.Empty;
            LoginDTO objLoginDTO = null;
            ILoginBL objGetRolesBL = null;

            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
                {
                    if (exp is null)
                    {
                        // For example, UserId=7 reaches the business layer, while UserId=0,
                        // including a missing key, is rejected with InvalidRequest.
                        if (UserId > 0)
                        {
                            objGetRolesBL = new LoginBL();
                            rtnstr = JsonConvert.SerializeObject(objGetRolesBL.GetBranchesByUserId(UserId), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp is not null)
                    {
                        throw exp;
                    }
                }
            }
            catch (Exception ex)
            {
                rtnstr = null;
                errorInfo = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(rtnstr, errorInfo);
        }
        #endregion

    }
    #endregion
}

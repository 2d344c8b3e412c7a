/*
 * Serves create, update, list, get-by-id and delete endpoints for ErrorInfo records, forwarding
 * each to a new ErrorInfoBL and returning the serialized result as a JSON string. Unlike the
 * approval and event controllers, every action requires both Utility.IsAuthenticated and
 * Utility.IsAuthorized to succeed on the X-Auth-Token and SessionID headers. Each action gathers
 * validation and access failures in exInvalidAccess, throws it once, converts any caught exception
 * with Utility.GetErrorFromException and finishes with Utility.GetResult. The incoming ErrorInfo
 * body and the outgoing error share one type, so the methods keep them in separate locals.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    //http://localhost:56514/PlatformCoreServices/Inventory/ErrorInfo/Create
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ErrorInfoController : Controller
    {
        /// <summary>
        /// Reached by POST to .../ErrorInfo/Create. With no [ApiController] attribute, a missing or
        /// malformed body arrives as null and is reported as InvalidRequest rather than rejected
        /// automatically.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateErrorInfo([FromBody] ErrorInfo objErrorInfo)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            // objErrorInfoResult holds the error for the response and is kept apart from the
            // objErrorInfo parameter, which carries the record being created.
            ErrorInfo? objErrorInfoResult = null;
            Exception? exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IErrorInfoBL objErrorInfoBL = null;

            try
            {
                // The header indexer returns StringValues, so an absent header becomes an empty
                // string.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // Both checks write the same out variable. The && short-circuits: if
                // IsAuthenticated returns false, IsAuthorized is not called and the block is
                // skipped with no error recorded. If it returns true, IsAuthorized overwrites
                // exInvalidAccess, so only the exception from the authorization check is seen
                // below.
                if (Utility.IsAuthenticated(authToken, sessionID, out exInvalidAccess) && Utility.IsAuthorized(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objErrorInfo != null)
                        {
                            objErrorInfoBL = new ErrorInfoBL();
                            // Utility here and the Utilities alias name the same class,
                            // PlatformCoreServices.Utility; the business layer's return value is
                            // serialized with its JsonSettings().
                            jsonString = JsonConvert.SerializeObject(objErrorInfoBL.Create(objErrorInfo), Utility.JsonSettings());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Any exception supplied through the out parameter is swapped for a
                        // generic NotAuthenticatedUser exception, even when it came from the
                        // authorization check.
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Funnels invalid-body and access failures into the catch block, so they are
                    // reported the same way as exceptions from ErrorInfoBL.
                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                // Resetting jsonString keeps data and error from both reaching GetResult.
                jsonString = null;
                objErrorInfoResult = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(jsonString, objErrorInfoResult);
        }

        /// <summary>
        /// Mirrors Create but passes the body to ErrorInfoBL.Update; it is bound to POST at
        /// .../Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateErrorInfo([FromBody] ErrorInfo objErrorInfo)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfoResult = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IErrorInfoBL objErrorInfoBL = null;

            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out exInvalidAccess) && Utility.IsAuthorized(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objErrorInfo != null)
                        {
                            objErrorInfoBL = new ErrorInfoBL();
                            jsonString = JsonConvert.SerializeObject(objErrorInfoBL.Update(objErrorInfo), Utility.JsonSettings());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                objErrorInfoResult = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(jsonString, objErrorInfoResult);
        }

        /// <summary>
        /// GET .../List takes no input; its result is serialized with Json.NET defaults, without
        /// the JsonSettings() passed by the other actions.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfoResult = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            ErrorInfo objErrorInfo = null;
            IErrorInfoBL objErrorInfoBL = null;

            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out exInvalidAccess) && Utility.IsAuthorized(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objErrorInfo == null)
                        {
                            objErrorInfoBL = new ErrorInfoBL();
                            jsonString = JsonConvert.SerializeObject(objErrorInfoBL.List());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                objErrorInfoResult = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(jsonString, objErrorInfoResult);
        }

        /// <summary>
        /// id comes from the query string, e.g. .../Get?id=3, because the route has no id segment;
        /// when the value is missing it is 0 and fails the check below.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfoResult = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            ErrorInfo objErrorInfo = null;
            IErrorInfoBL objErrorInfoBL = null;

            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out exInvalidAccess) && Utility.IsAuthorized(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // Ids of 0 or less become InvalidRequest before any business call is made.
                        if (id > 0)
                        {
                            objErrorInfoBL = new ErrorInfoBL();
                            jsonString = JsonConvert.SerializeObject(objErrorInfoBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                objErrorInfoResult = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(jsonString, objErrorInfoResult);
        }

        /// <summary>
        /// HTTP DELETE on .../Delete?Id=4; the parameter name is matched against the query key
        /// without regard to case.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfoResult = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IErrorInfoBL objErrorInfoBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out exInvalidAccess) && Utility.IsAuthorized(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // No else branch: an Id of 0 or below skips the business call and sets no
                        // error, leaving GetResult with null data and a null error.
                        if (Id > 0)
                        {
                            objErrorInfoBL = new ErrorInfoBL();
                            jsonString = JsonConvert.SerializeObject(objErrorInfoBL.Delete(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                objErrorInfoResult = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(jsonString, objErrorInfoResult);
        }
    }
}

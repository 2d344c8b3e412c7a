/*
 * Handles create, update, list, get-by-id and delete requests for events. Each action checks the
 * X-Auth-Token and SessionID headers with Utility.IsAuthenticated, validates its single input and
 * passes it to a freshly created EventBL. The business result is serialized with Json.NET into the
 * string returned to the client. Rejected input and authentication problems are collected in
 * exInvalidAccess and thrown once, so they share the catch-all that turns any exception into an
 * ErrorInfo via Utility.GetErrorFromException. Utility.GetResult then builds the response from
 * whichever of the JSON string or the error is set, possibly neither.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Utilities = PlatformCoreServices.Utility;
using static PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    //http://localhost:56514/PlatformCoreServices/Inventory/Event/Create
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class EventController : Controller
    {
        #region Create

        /// <summary>
        /// POST to .../Event/Create; ActionName maps the [action] token to Create rather than the
        /// method name. A body that is absent or fails to bind reaches the method as null, since
        /// the class has no [ApiController] attribute, and is rejected as InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateEvent([FromBody] EventDTO objEvent)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEventBL eventBL = null;
            try
            {
                // Header values come back as StringValues; an absent header converts to an empty
                // string.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // A false return skips this block and its throw, so the response comes from
                // GetResult with null data and no error.
                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objEvent != null)
                        {
                            eventBL = new EventBL();
                            // The static import of Utility makes JsonSettings() callable
                            // unqualified; the serialized EventBL.Create result becomes the
                            // response data.
                            jsonString = JsonConvert.SerializeObject(eventBL.Create(objEvent), JsonSettings());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // An exception returned alongside a true result from IsAuthenticated is
                        // discarded here in favour of a NotAuthenticatedUser exception.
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
                // Resetting jsonString ensures GetResult never sees both data and an error.
                jsonString = null;
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }

        #endregion Create
        #region Update
        /// <summary>
        /// Same flow as Create, but the body goes to EventBL.Update; the action accepts POST, not
        /// PUT.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateEvent([FromBody] EventDTO objEvent)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEventBL eventBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objEvent != null)
                        {
                            eventBL = new EventBL();
                            jsonString = JsonConvert.SerializeObject(eventBL.Update(objEvent), JsonSettings());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }

        #endregion Update
        #region List
        /// <summary>
        /// GET .../List takes no parameters; the result is serialized without JsonSettings(), so
        /// Json.NET's defaults are applied.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            EventDTO objEvent = null;
            IEventBL eventBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objEvent == null)
                        {
                            eventBL = new EventBL();
                            jsonString = JsonConvert.SerializeObject(eventBL.List());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }

        #endregion List
        #region GetById
        /// <summary>
        /// id is taken from the query string (.../Get?id=9), because the route template has no id
        /// placeholder; a missing or non-numeric value binds to 0.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            EventDTO objEvent = null;
            IEventBL eventBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // For an id of 0 or below, the business layer is not called and an
                        // InvalidRequest error is raised.
                        if (id > 0)
                        {
                            eventBL = new EventBL();
                            jsonString = JsonConvert.SerializeObject(eventBL.GetById(id), JsonSettings());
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
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }

        #endregion GetById
        #region Delete
        /// <summary>
        /// HTTP DELETE on .../Delete?EventId=5; query keys match the parameter name regardless of
        /// case.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int EventId)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEventBL eventBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // Without an else branch, an EventId of 0 or less calls nothing and
                        // records no error, so GetResult receives null for both data and error.
                        if (EventId > 0)
                        {
                            eventBL = new EventBL();
                            jsonString = JsonConvert.SerializeObject(eventBL.Delete(EventId), JsonSettings());
                        }
                    }
                    else
                    {
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // This is the only throw in the action; business-layer exceptions reach the
                    // catch block directly.
                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                jsonString = null;
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }
        #endregion Delete
    }
}

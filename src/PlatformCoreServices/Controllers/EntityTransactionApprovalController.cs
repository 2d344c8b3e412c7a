/*
 * Exposes create, update, list, get-by-id and delete endpoints for entity transaction approvals.
 * Each endpoint is a thin wrapper: it checks the X-Auth-Token and SessionID headers with
 * Utility.IsAuthenticated, validates its single input, creates a fresh EntityTransactionApprovalBL
 * and serializes that call's return value to a JSON string with Json.NET. Every action follows the
 * same control path. Failures are gathered in the local exInvalidAccess and thrown once, then a
 * catch-all converts the exception through Utility.GetErrorFromException. Each action ends in
 * Utility.GetResult with the serialized data, the error, or neither. No state is kept between
 * requests, because the business object is built per call.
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
    //http://localhost:56514/PlatformCoreServices/Inventory/EntityTransactionApproval/Create
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class EntityTransactionApprovalController : Controller
    {
        #region Create

        /// <summary>
        /// ActionName replaces the method name in the route's [action] token, so this is reached by
        /// POST to .../EntityTransactionApproval/Create. The class carries no [ApiController]
        /// attribute, so a missing or malformed JSON body produces no automatic 400 response; the
        /// parameter arrives as null and is reported as InvalidRequest further down.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateEntityTransactionApproval([FromBody] EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEntityTransactionApprovalBL entityTransactionApprovalBL = null;
            try
            {
                // Request.Headers returns StringValues, so an absent header converts to an empty
                // string rather than null; deciding whether the pair is valid is left to
                // IsAuthenticated.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // When IsAuthenticated returns false, this whole block is skipped, including the
                // throw, so no error is recorded and GetResult receives null for both arguments.
                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    // IsAuthenticated can return true and still hand back an exception through its
                    // out parameter; that case goes to the else branch below.
                    if (exInvalidAccess == null)
                    {
                        if (objEntityTransactionApproval != null)
                        {
                            entityTransactionApprovalBL = new EntityTransactionApprovalBL();
                            // Whatever Create returns is serialized with the shared JsonSettings()
                            // from the static Utility import; if Create throws, jsonString keeps
                            // its null value and the catch block handles the exception.
                            jsonString = JsonConvert.SerializeObject(entityTransactionApprovalBL.Create(objEntityTransactionApproval), JsonSettings());
                        }
                        else
                        {
                            exInvalidAccess = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The exception supplied by IsAuthenticated is replaced here, so its own
                        // message never reaches the caller; only the NotAuthenticatedUser text
                        // does.
                        exInvalidAccess = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Invalid-body and authentication failures both leave through this one throw,
                    // so they share the catch path and its error formatting with exceptions raised
                    // by the business layer.
                    if (exInvalidAccess != null)
                    {
                        throw exInvalidAccess;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing jsonString keeps the rule that GetResult is never handed data together
                // with an error.
                jsonString = null;
                objErrorInfo = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(jsonString, objErrorInfo);
        }

        #endregion Create
        #region Update
        /// <summary>
        /// Same flow as Create, but the body is passed to EntityTransactionApprovalBL.Update; the
        /// action is bound to POST at .../Update, not PUT.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateEntityTransactionApproval([FromBody] EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEntityTransactionApprovalBL entityTransactionApprovalBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objEntityTransactionApproval != null)
                        {
                            entityTransactionApprovalBL = new EntityTransactionApprovalBL();
                            jsonString = JsonConvert.SerializeObject(entityTransactionApprovalBL.Update(objEntityTransactionApproval), JsonSettings());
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
        /// Takes no input and is reached by GET on .../List. Unlike the other actions, its result
        /// is serialized without the JsonSettings() argument, so options set there are not passed
        /// to this call.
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
            EntityTransactionApprovalDTO objEntityTransactionApproval = null;
            IEntityTransactionApprovalBL componentBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        if (objEntityTransactionApproval == null)
                        {
                            componentBL = new EntityTransactionApprovalBL();
                            jsonString = JsonConvert.SerializeObject(componentBL.List());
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
        /// The route template has no id segment, so id is bound from the query string, for example
        /// GET .../Get?id=7; an absent or non-numeric value leaves it at 0.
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
            EntityTransactionApprovalDTO objEntityTransactionApproval = null;
            IEntityTransactionApprovalBL componentBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // Zero and negative ids, including the 0 produced by a missing parameter,
                        // are reported as InvalidRequest without calling the business layer.
                        if (id > 0)
                        {
                            componentBL = new EntityTransactionApprovalBL();
                            jsonString = JsonConvert.SerializeObject(componentBL.GetById(id), JsonSettings());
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
        /// Bound to HTTP DELETE, with ID read from the query string as in GetById, e.g.
        /// .../Delete?ID=12; query keys match the parameter name regardless of case.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {
            string objResult = UserInfoConstants.Failure;
            string jsonString = null;
            ErrorInfo objErrorInfo = null;
            Exception exInvalidAccess = null;
            string authToken = String.Empty;
            string sessionID = String.Empty;
            IEntityTransactionApprovalBL componentBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(authToken, sessionID, out exInvalidAccess))
                {
                    if (exInvalidAccess == null)
                    {
                        // There is no else branch here: for an ID of 0 or below nothing is called
                        // and no error is set, so the response comes from GetResult with null data
                        // and a null error.
                        if (ID > 0)
                        {
                            componentBL = new EntityTransactionApprovalBL();
                            jsonString = JsonConvert.SerializeObject(componentBL.Delete(ID), JsonSettings());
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
        #endregion Delete
    }
}

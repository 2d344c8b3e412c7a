/*
 * Exposes create, update, list, get-by-id and delete endpoints for forms-description records under
 * PlatformCoreServices/Inventory/FormsDescription/{action}, and each endpoint returns a string.
 * Every action reads the X-Auth-Token and SessionID headers and passes them to
 * Utilities.IsAuthenticated. It then checks its own input, hands the work to a new
 * BL.FormsDescriptionBL and serializes that call's return value with Json.NET. Any exception,
 * whether raised by the checks or by the business layer, is caught inside the action and turned
 * into ErrorInfo by Utilities.GetErrorFromException. The JSON string and the error then both go to
 * Utilities.GetResult, which builds the reply.
 */
using System;
using CMN = PlatformBaseLibrary;
using BL = PlatformBusiness.Business;
using PlatformBaseLibrary;
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token becomes FormsDescription and [action] takes the ActionName value, not
    /// the method name, so CreateFormsDescription answers POST
    /// PlatformCoreServices/Inventory/FormsDescription/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class FormsDescriptionController : Controller
    {
        /// <summary>
        /// The request body is JSON bound to FormsDescriptionDTO; a missing body arrives as null
        /// and is refused below with InvalidRequest.
        /// </summary>
        [HttpPost, ActionName("Create")]
        public string CreateFormsDescription([FromBody] FormsDescriptionDTO objFormsDescription)
        {
            string sOutput = UserInfoConstants.Failure;
            // objResult holds the serialized payload and ei holds the error. On success only
            // objResult is set, and after any exception only ei is set.
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IFormsDescriptionBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthenticated returns a flag and can also hand back an exception through
                // objException. When it returns false, none of the branches below run and nothing
                // is thrown, so the action returns GetResult with a null result and a null error.
                if (Utilities.IsAuthenticated(sAuthToken, sSessionID, out objException))
                {
                    // A true result that still came with an exception counts as a failed login;
                    // the else branch replaces that exception with a NotAuthenticatedUser one.
                    if (objException == null)
                    {
                        if (objFormsDescription != null)
                        {
                            objBL = new BL.FormsDescriptionBL();
                            // The BL's return value is serialized with the shared
                            // Utilities.JsonSettings(), and that string, not the DTO, is what
                            // GetResult receives.
                            objResult = JsonConvert.SerializeObject(objBL.Create(objFormsDescription), Utilities.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }

                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // This is the single throw for both rejection paths, so bad input and failed
                    // logins reach the same catch as business-layer errors.
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                // Any exception lands here. objResult is reset so that GetResult gets only the
                // ErrorInfo built from the exception.
                objResult = null; ei = Utilities.GetErrorFromException(exp);
            }
            return Utilities.GetResult(objResult, ei);
        }

        /// <summary>
        /// Mirrors Create step for step, except that the DTO is forwarded to the BL's Update
        /// method.
        /// </summary>
        [HttpPost, ActionName("Update")]
        public string UpdateFormsDescription([FromBody] FormsDescriptionDTO objFormsDescription)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IFormsDescriptionBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        if (objFormsDescription != null)
                        {
                            objBL = new BL.FormsDescriptionBL();
                            // The updated record's representation, as returned by Update, is
                            // serialized with the same shared settings as Create.
                            objResult = JsonConvert.SerializeObject(objBL.Update(objFormsDescription), Utilities.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }

                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                objResult = null; ei = Utilities.GetErrorFromException(exp);
            }
            return Utilities.GetResult(objResult, ei);
        }

        /// <summary>
        /// Takes no request input and returns the whole list produced by the BL once authentication
        /// passes.
        /// </summary>
        [HttpGet, ActionName("List")]
        public string List()
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; FormsDescriptionDTO objFormsDescription = null; BL.IFormsDescriptionBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        if (objFormsDescription == null)
                        {
                            objBL = new BL.FormsDescriptionBL();
                            // This call uses Json.NET's default settings rather than
                            // Utilities.JsonSettings(), which the other actions pass.
                            objResult = JsonConvert.SerializeObject(objBL.List());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }

                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                objResult = null; ei = Utilities.GetErrorFromException(exp);
            }
            return Utilities.GetResult(objResult, ei);
        }

        /// <summary>
        /// The route template has no placeholder, so id comes from the query string, for example
        /// GET .../FormsDescription/Get?id=7. A missing or non-numeric id binds as 0.
        /// </summary>
        [HttpGet, ActionName("Get")]
        public string GetById(int id)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; FormsDescriptionDTO objFormsDescription = null; BL.IFormsDescriptionBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // Ids of 0 or below, including the 0 that a missing id binds to, are
                        // refused with InvalidRequest before any BL object is created.
                        if (id > 0)
                        {
                            objBL = new BL.FormsDescriptionBL();
                            objResult = JsonConvert.SerializeObject(objBL.GetById(id), Utilities.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }

                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                objResult = null; ei = Utilities.GetErrorFromException(exp);
            }
            return Utilities.GetResult(objResult, ei);
        }

        /// <summary>
        /// This is an HTTP DELETE, and Id is bound the same way as GetById's id, for example DELETE
        /// .../FormsDescription/Delete?Id=7.
        /// </summary>
        [HttpDelete, ActionName("Delete")]
        public string Delete(int Id)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IFormsDescriptionBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // Unlike GetById there is no else branch. For an Id of 0 or less no
                        // exception is set, so the reply is GetResult with both a null result and
                        // a null error.
                        if (Id > 0)
                        {
                            objBL = new BL.FormsDescriptionBL();
                            // The value returned by the BL's Delete is serialized with the shared
                            // settings and becomes the response payload.
                            objResult = JsonConvert.SerializeObject(objBL.Delete(Id), Utilities.JsonSettings());
                        }

                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                // Errors from the BL's Delete, as well as the NotAuthenticatedUser exception, are
                // mapped to ErrorInfo here.
                objResult = null; ei = Utilities.GetErrorFromException(exp);
            }
            return Utilities.GetResult(objResult, ei);
        }
    }
}

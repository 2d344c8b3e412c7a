/*
 * Provides create, update, list, get-by-id, delete and activate endpoints for HSNMAS records under
 * PlatformCoreServices/Inventory/HSNMAS/{action}. Every action pulls X-Auth-Token and SessionID
 * from the headers and must pass Utility.IsAuthenticated and then Utility.IsAuthorized. Only then
 * does it validate its input and call the corresponding method on an HSNMASBL constructed for that
 * request. Results are serialized to JSON, and failures of any kind are caught and mapped by
 * Utility.GetErrorFromException. Utility.GetResult builds the final string from the payload and
 * the error.
 */
using System;
using CMN = PlatformBaseLibrary;
using BL = PlatformBusiness.Business;
using PlatformBaseLibrary;
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes use the ActionName values, so for example CreateHSNMAS is reached at POST
    /// PlatformCoreServices/Inventory/HSNMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class HSNMASController : Controller
    {
        /// <summary>
        /// The HSNMASDTO is bound from the JSON request body; when no body is supplied it is null
        /// and the action answers with InvalidRequest.
        /// </summary>
        [HttpPost, ActionName("Create")]
        public string CreateHSNMAS([FromBody] HSNMASDTO objHSNMAS)
        {
            string sOutput = UserInfoConstants.Failure;
            // Only one of objResult and ei ends up set on the normal and exception paths. Both
            // remain null when the auth checks return false or an id guard is skipped.
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // When IsAuthenticated returns false, the short-circuit skips IsAuthorized and no
                // error is raised, so the reply carries a null result and a null error. When both
                // run, the second call's out value replaces the first, so only the exception from
                // IsAuthorized, if any, is tested below.
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    // A surviving exception after two passing checks is replaced by
                    // NotAuthenticatedUser in the else branch, so the original exception's message
                    // does not reach the caller.
                    if (objException == null)
                    {
                        if (objHSNMAS != null)
                        {
                            objBL = new BL.HSNMASBL();
                            // CreateCustom runs on an HSNMASBL instance created in this
                            // expression, and its return is serialized with
                            // Utility.JsonSettings().
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().CreateCustom(objHSNMAS), Utility.JsonSettings());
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
                    // One throw covers both InvalidRequest and NotAuthenticatedUser, sending them
                    // through the same error mapping as BL failures.
                    if (objException != null)
                    { throw objException; }
                }
            }
            catch (Exception exp)
            {
                // Nulls objResult and converts the caught exception, so the response describes the
                // failure rather than a payload.
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }

        /// <summary>
        /// Identical in flow to CreateHSNMAS, but the DTO goes to UpdateCustom.
        /// </summary>
        [HttpPost, ActionName("Update")]
        public string UpdateHSNMAS([FromBody] HSNMASDTO objHSNMAS)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        if (objHSNMAS != null)
                        {
                            objBL = new BL.HSNMASBL();
                            // UpdateCustom's result is serialized with the shared settings and
                            // returned through GetResult.
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().UpdateCustom(objHSNMAS), Utility.JsonSettings());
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
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }

        /// <summary>
        /// Lists all HSNMAS records via ListCustom; the action reads nothing from the request
        /// beyond the auth headers.
        /// </summary>
        [HttpGet, ActionName("List")]
        public string List()
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; HSNMASDTO objHSNMAS = null; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        if (objHSNMAS == null)
                        {
                            objBL = new BL.HSNMASBL();
                            // Json.NET's default settings apply here because, unlike the other
                            // actions, no Utility.JsonSettings() argument is passed.
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().ListCustom());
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
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }

        /// <summary>
        /// The route has no id segment, so id comes from the query string, for example GET
        /// .../HSNMAS/Get?id=4. A missing value binds as 0.
        /// </summary>
        [HttpGet, ActionName("Get")]
        public string GetById(int id)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; HSNMASDTO objHSNMAS = null; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // A non-positive id, such as the 0 from a missing parameter, raises
                        // InvalidRequest and never reaches GetByIdCustom.
                        if (id > 0)
                        {
                            objBL = new BL.HSNMASBL();
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().GetByIdCustom(id), Utility.JsonSettings());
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
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }

        /// <summary>
        /// Accepts DELETE with Id as a query value, for example .../HSNMAS/Delete?Id=4, and
        /// forwards it to DeleteCustom.
        /// </summary>
        [HttpDelete, ActionName("Delete")]
        public string Delete(int Id)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // This guard has no else branch: Id values of 0 or below fall through
                        // without an exception, and GetResult receives null for both arguments.
                        if (Id > 0)
                        {
                            objBL = new BL.HSNMASBL();
                            // DeleteCustom's return value is serialized with the shared settings
                            // and forms the response payload.
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().DeleteCustom(Id), Utility.JsonSettings());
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
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }

        /// <summary>
        /// A PUT whose Id and Status are read from query values and passed unchanged to
        /// HSNMASBL.Active. For example, ?Id=4&amp;Status=true calls Active(4, true), and an
        /// omitted Status arrives as false.
        /// </summary>
        [HttpPut, ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string sOutput = UserInfoConstants.Failure;
            string objResult = null; ErrorInfo ei = null; Exception objException = null; string sAuthToken = string.Empty, sSessionID = string.Empty; BL.IHSNMASBL objBL = null;
            try
            {
                // Authentication >>
                sAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(sAuthToken, sSessionID, out objException) && Utility.IsAuthorized(sAuthToken, sSessionID, out objException))
                {
                    if (objException == null)
                    {
                        // Matching Delete, a non-positive Id skips the Active call and produces a
                        // reply with a null result and a null error.
                        if (Id > 0)
                        {
                            objBL = new BL.HSNMASBL();
                            objResult = JsonConvert.SerializeObject(new BL.HSNMASBL().Active(Id, Status), Utility.JsonSettings());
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
                // Exceptions from Active, from serialization or from the guards are mapped to
                // ErrorInfo here before GetResult runs.
                objResult = null; ei = Utility.GetErrorFromException(exp);
            }
            return Utility.GetResult(objResult, ei);
        }
    }
}

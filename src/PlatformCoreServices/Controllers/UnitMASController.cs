/*
 * Exposes create, update, list, get-by-id, delete and active-status actions for unit master
 * entries under the route PlatformCoreServices/Inventory/UnitMAS/{action}, for example a GET to
 * PlatformCoreServices/Inventory/UnitMAS/Get?id=5. Each action reads the X-Auth-Token and
 * SessionID headers and passes them to Utility.IsAuthenticated and then to Utility.IsAuthorized.
 * Only after both checks does it call the matching UnitMASBL method. The business result is
 * serialized to JSON with Newtonsoft, and any exception raised on the way is caught and turned
 * into an ErrorInfo. Every action hands the JSON text and the error to Utility.GetResult, which
 * builds the returned string. No state is kept between requests, and each call creates its own
 * business object.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// This class Handles all activities of Unit Master Listing.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class UnitMASController : Controller
    {
        /// <summary>
        /// This web api is used for inserting new entries in Unit Master
        /// </summary>
        /// <param name="objUnitMAS">the unit entry to create</param>
        /// <returns>
        /// return status of save data
        /// </returns>
        [HttpPost]
        [ActionName("Create")]
        public string CreateUnitMAS([FromBody] UnitMASDTO objUnitMAS)
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                // The header values are converted to plain strings, so a request that omits either
                // header passes an empty string rather than null to the checks below.
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                // The && short-circuits, so IsAuthorized runs only when IsAuthenticated returns
                // true, and its out parameter then replaces whatever ex the first check set. If
                // either check returns false, neither inner branch runs and the method reaches
                // GetResult with both jsonResult and objError still null.
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    // Both checks can return true and still report an exception through ex; that
                    // case is answered with a new NotAuthenticatedUser exception in place of the
                    // one they reported.
                    if (ex == null)
                    {
                        // When objUnitMAS is null the request is rejected with InvalidRequest
                        // before any business call is made.
                        if (objUnitMAS != null)
                        {
                            objIUnitMAS = new UnitMASBL();
                            // The CreateCustom result is serialized with Utility.JsonSettings(),
                            // so the response format follows those shared settings rather than
                            // Newtonsoft's defaults.
                            jsonResult = JsonConvert.SerializeObject(new UnitMASBL().CreateCustom(objUnitMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Failures are raised as exceptions here so that the single catch block below
                    // handles them the same way as exceptions coming from UnitMASBL or from
                    // serialization.
                    if (ex != null)
                    {
                        throw ex;
                    }
                }
            }
            catch (Exception exe)
            {
                jsonResult = null;
                // Utility.GetErrorFromException converts whichever exception was caught into the
                // ErrorInfo that GetResult reports, and jsonResult stays null in that case.
                objError = Utility.GetErrorFromException(exe);
            }
            // GetResult receives JSON text with a null error on success, or a null result with an
            // error on failure.
            return Utility.GetResult(jsonResult, objError);

        }
        /// <summary>
        /// This web api is used for updating entries in Unit Master
        /// </summary>
        /// <param name="objUnitMAS">the unit entry to update</param>
        /// <returns>
        /// return status of save data
        /// </returns>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateUnitMAS([FromBody] UnitMASDTO objUnitMAS)
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    if (ex == null)
                    {
                        if (objUnitMAS != null)
                        {
                            objIUnitMAS = new UnitMASBL();
                            // The action takes no separate id, so whatever identifies the entry to
                            // update must travel inside objUnitMAS to UpdateCustom.
                            jsonResult = JsonConvert.SerializeObject(new UnitMASBL().UpdateCustom(objUnitMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }

                }
            }
            catch (Exception exe)
            {
                jsonResult = null;
                objError = Utility.GetErrorFromException(exe);
            }
            return Utility.GetResult(jsonResult, objError);
        }

        /// <summary>
        /// This web api is used for selecting all entries from Unit Master Listing
        /// selects all object data
        /// </summary>
        /// <returns>
        /// result list with values in object form
        /// </returns>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            UnitMASDTO obj = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    if (ex == null)
                    {
                        if (obj == null)
                        {
                            objIUnitMAS = new UnitMASBL();
                            // The ListCustom result is serialized without Utility.JsonSettings(),
                            // so this action's JSON uses Newtonsoft's default settings and its
                            // format can differ from that of the other actions.
                            jsonResult = JsonConvert.SerializeObject(new UnitMASBL().ListCustom());
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }

                }
            }
            catch (Exception exe)
            {
                jsonResult = null;
                objError = Utility.GetErrorFromException(exe);
            }
            return Utility.GetResult(jsonResult, objError);
        }

        /// <summary>
        /// To fetch single entry from Unit Master
        /// </summary>
        /// <param name="id">the id of the unit entry</param>
        /// <returns>
        /// This returns the single entry of Unit Master in the form
        /// of Object.
        /// </returns>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            UnitMASDTO objUnitMAS = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    if (ex == null)
                    {
                        // Only positive ids reach the business layer. A request that omits id
                        // binds it as 0, which is rejected with InvalidRequest, as is any negative
                        // id.
                        if (id > 0)
                        {
                            objIUnitMAS = new UnitMASBL();
                            // This action calls GetById through the IUnitMASBL variable. The other
                            // actions call a second, freshly created UnitMASBL.
                            jsonResult = JsonConvert.SerializeObject(objIUnitMAS.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }

                }
            }
            catch (Exception exe)
            {
                jsonResult = null;
                objError = Utility.GetErrorFromException(exe);
            }
            return Utility.GetResult(jsonResult, objError);
        }

        /// <summary>
        /// This web api is used for deleting existing entries from Unit Master
        /// </summary>
        /// <param name="Id">the id of the unit entry</param>
        /// <returns>
        /// return status of updation
        /// </returns>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    if (ex == null)
                    {
                        // Only a positive Id reaches DeleteCustom. Its return value is serialized
                        // as it is, without being inspected here, so the caller sees whatever
                        // status the business layer reports.
                        if (Id > 0)
                        {
                            objIUnitMAS = new UnitMASBL();
                            jsonResult = JsonConvert.SerializeObject(new UnitMASBL().DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }

                }
            }
            catch (Exception exe)
            {
                jsonResult = null;
                objError = Utility.GetErrorFromException(exe);
            }
            return Utility.GetResult(jsonResult, objError);
        }

        /// <summary>
        /// This web api is used for updating status of entries in Unit Master
        /// </summary>
        /// <param name="Id">the id of the unit entry</param>
        /// <param name="Status">the new active status</param>
        /// <returns>
        /// return status of save data
        /// </returns>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strResponse = UserInfoConstants.Failure;
            string jsonResult = null;
            ErrorInfo objError = null;
            Exception ex = null;
            string token = string.Empty;
            string ssid = string.Empty;
            IUnitMASBL objIUnitMAS = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                ssid = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, ssid, out ex) && Utility.IsAuthorized(token, ssid, out ex))
                {
                    if (ex == null)
                    {
                        // Id and Status bind from the query string. For example, PUT
                        // PlatformCoreServices/Inventory/UnitMAS/Active?Id=7&Status=false passes 7
                        // and false to UnitMASBL.Active, and an omitted Status binds as false.
                        if (Id > 0)
                        {
                            objIUnitMAS = new UnitMASBL();
                            // The business layer's reply to the status change is serialized with
                            // the same shared settings that Create, Update, Get and Delete use.
                            jsonResult = JsonConvert.SerializeObject(new UnitMASBL().Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }

                }
            }
            catch (Exception exe)
            {
                // As in the other actions, any failure ends here, whether it comes from the access
                // checks, from UnitMASBL.Active or from serialization.
                jsonResult = null;
                objError = Utility.GetErrorFromException(exe);
            }
            return Utility.GetResult(jsonResult, objError);
        }
    }
}

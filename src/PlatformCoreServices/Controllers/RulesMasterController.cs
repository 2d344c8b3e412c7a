/*
 * Serves HTTP create, update, list, get and delete requests for RulesMaster records, forwarding
 * each to a new RulesMasterBL instance. Every action reads the X-Auth-Token and SessionID headers,
 * passes them to Utility.IsAuthenticated and then Utility.IsAuthorized, checks its argument, and
 * serializes the business result with Json.NET. Problems found by the action, such as a missing
 * body or a non-positive id, are raised as exceptions inside the try. The catch turns them, like
 * any business-layer exception, into an ErrorInfo through Utility.GetErrorFromException. The final
 * string always comes from Utility.GetResult, given the serialized result or null together with
 * the error or null.
 */
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// With this template, for example, CreateRulesMaster answers POST
    /// PlatformCoreServices/Inventory/RulesMaster/Create, because [action] is replaced by the
    /// ActionName value rather than the method name.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class RulesMasterController : Controller
    {

      

        #region Insert and Update

        /// <summary>
        /// The body must bind to a RulesMasterDTO; a missing or unreadable body leaves
        /// objRulesMaster null and leads to an InvalidRequest error instead of a call to
        /// RulesMasterBL.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateRulesMaster([FromBody] RulesMasterDTO objRulesMaster)
        {
            string SuccessOServices = UserInfoConstants.Failure;


            string SuccessOServicesString = null;
            ErrorInfo createRulesMasterError = null;
            Exception objex = null;
            
            string token = "";
            string sessionID = "";
            IRulesMasterBL obj_RulesMasterBL = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                // The two Utility checks run in this order, and the out parameter is overwritten
                // by IsAuthorized, so objex afterwards reflects only the authorization step.
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                {
                    if (Utility.IsAuthorized(token, sessionID, out objex))
                    {
                        // When IsAuthorized returned true but still reported an exception, the
                        // else branch discards it and substitutes NotAuthenticatedUser, which is
                        // the message the caller receives.
                        if (objex == null)
                        {
                            if (objRulesMaster != null)
                            {
                                    obj_RulesMasterBL = new RulesMasterBL();
                                    // Here the business method is Create rather than a custom
                                    // variant, and whatever it returns is serialized with the
                                    // shared Utility settings before being handed to GetResult.
                                    SuccessOServicesString =JsonConvert.SerializeObject(obj_RulesMasterBL.Create(objRulesMaster), Utility.JsonSettings());
                            }
                            else
                            {

                                objex = new Exception(UserInfoConstants.InvalidRequest);

                            }
                        }
                        else
                        {

                            objex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }

                        if (objex != null)
                        {
                            // Throwing here instead of returning keeps a single exit path: the
                            // catch below builds the ErrorInfo for these failures the same way as
                            // for failures inside RulesMasterBL.
                            throw objex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The success string is cleared so that an error and a result are never returned
                // together.
                SuccessOServicesString = null;
                createRulesMasterError = Utility.GetErrorFromException(ex);

            }

            /*
             * Return Object.
             */
            return Utility.GetResult(SuccessOServicesString, createRulesMasterError);
        }

        /// <summary>
        /// Follows the same checks as CreateRulesMaster but calls RulesMasterBL.Update; a null body
        /// again yields InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateRulesMaster([FromBody] RulesMasterDTO objRulesMaster)
        {
            string SuccessOServices = UserInfoConstants.Failure;

          

            string SuccessOServicesString = null;
            ErrorInfo updateRulesMasterError = null;
            Exception objex = null;
            
            string token = "";
            string sessionID = "";
            IRulesMasterBL obj_RulesMasterBL = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                {
                    if (Utility.IsAuthorized(token, sessionID, out objex))
                    {
                        if (objex == null)
                        {
                            if (objRulesMaster != null)
                            {
                                obj_RulesMasterBL = new RulesMasterBL();
                                // The Update result is serialized with the shared settings, so its
                                // JSON shape matches what Create and GetById return.
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_RulesMasterBL.Update(objRulesMaster), Utility.JsonSettings());

                               
                            }
                            else
                            {

                                objex = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {

                            objex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }

                        if (objex != null)
                        {
                            throw objex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SuccessOServicesString = null;
                updateRulesMasterError = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(SuccessOServicesString, updateRulesMasterError);
        }

        /// <summary>
        /// Returns the whole output of RulesMasterBL.List after the header checks; no query
        /// parameters are read.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string SuccessOServices = UserInfoConstants.Failure;

            string SuccessOServicesString = null;
            ErrorInfo objErrorInfo = null;
            Exception objex = null;
            
            string token = "";
            string sessionID = "";
            RulesMasterDTO objRulesMaster = null;
            IRulesMasterBL obj_RulesMasterBL = null;
            try
            {

                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                {
                    if (Utility.IsAuthorized(token, sessionID, out objex))
                    {
                        if (objex == null)
                        {
                            if (objRulesMaster == null)
                            {
                                obj_RulesMasterBL = new RulesMasterBL();
                                // This serialization passes no Utility.JsonSettings(), so the list
                                // uses Json.NET defaults instead of the settings applied by the
                                // other actions.
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_RulesMasterBL.List());
                                    
                                
                            }
                            else
                            {

                                objex = new Exception(UserInfoConstants.InvalidRequest);

                            }
                        }
                        else
                        {

                            objex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }


                        if (objex != null)
                        {
                            throw objex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SuccessOServicesString = null;
                objErrorInfo = Utility.GetErrorFromException(ex);

            }

            /*
             * Return Object.
             */
            return Utility.GetResult(SuccessOServicesString, objErrorInfo);
        }

        /// <summary>
        /// id binds from the query, as in GET PlatformCoreServices/Inventory/RulesMaster/Get?id=4;
        /// a missing or non-numeric value leaves it 0.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string SuccessOServices = UserInfoConstants.Failure;

            string SuccessOServicesString = null;
            ErrorInfo objErrorInfo = null;
            Exception objex = null;
           
            string token = "";
            string sessionID = "";
            RulesMasterDTO objRulesMaster = null;
            IRulesMasterBL obj_RulesMasterBL = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                {
                    if (Utility.IsAuthorized(token, sessionID, out objex))
                    {
                                if (objex == null)
                                {
                                    // Rejects zero and negative ids with InvalidRequest, so for
                                    // id=0 RulesMasterBL.GetById is never called.
                                    if (id > 0)
                                    {
                                        obj_RulesMasterBL = new RulesMasterBL();
                                        SuccessOServicesString = JsonConvert.SerializeObject(obj_RulesMasterBL.GetById(id), Utility.JsonSettings());

                                    }
                                    else
                                    {

                                        objex = new Exception(UserInfoConstants.InvalidRequest);

                                    }
                                }
                                else
                                {

                                    objex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                                }
                    

                        if (objex != null)
                        {
                            throw objex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SuccessOServicesString = null;
                objErrorInfo = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(SuccessOServicesString, objErrorInfo);
        }

        /// <summary>
        /// Answers HTTP DELETE PlatformCoreServices/Inventory/RulesMaster/Delete?Id=4, with the Id
        /// bound from the query string.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string SuccessOServices = UserInfoConstants.Failure;

            string SuccessOServicesString = null;
            ErrorInfo objErrorInfo = null;
            Exception objex = null;
            string token = "";
            string sessionID = "";
            IRulesMasterBL obj_RulesMasterBL = null;
            try
            {
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                {
                    if (Utility.IsAuthorized(token, sessionID, out objex))
                    {
                        if (objex == null)
                        {
                            // A positive Id is passed to RulesMasterBL.Delete, and the value it
                            // returns is serialized with the shared settings.
                            if (Id > 0)
                            {
                                obj_RulesMasterBL = new RulesMasterBL();
                                  
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_RulesMasterBL.Delete(Id), Utility.JsonSettings());
                            }
                        }
                        else
                        {

                            objex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }

                        if (objex != null)
                        {
                            throw objex;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception from the checks, from Delete or from serialization is reduced to
                // the ErrorInfo that GetResult reports.
                SuccessOServicesString = null;
                objErrorInfo = Utility.GetErrorFromException(ex);

            }

            /*
             * Return Object.
             */
            return Utility.GetResult(SuccessOServicesString, objErrorInfo);
        }
        #endregion

    }
}

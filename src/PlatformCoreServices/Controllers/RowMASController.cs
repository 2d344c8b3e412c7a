/*
 * Exposes HTTP endpoints that create, update, list, fetch, delete and toggle RowMAS records by
 * handing request data to RowMASBL and wrapping the outcome with Utility.GetResult. Every action
 * follows the same sequence. It reads the X-Auth-Token and SessionID headers, calls
 * Utility.IsAuthenticated and then Utility.IsAuthorized with them, checks its input, calls one
 * business method and serializes the return value with Json.NET. Any exception on that path,
 * including ones the action raises itself for bad input, is caught and turned into an ErrorInfo by
 * Utility.GetErrorFromException. The controller has no fields, so nothing is shared between
 * requests, and each action builds its own business object per call.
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
    /// [controller] becomes RowMAS and [action] becomes the ActionName value, not the method name.
    /// For example, CreateRowMAS answers POST PlatformCoreServices/Inventory/RowMAS/Create, and
    /// GetById answers GET PlatformCoreServices/Inventory/RowMAS/Get?id=5, since id is not part of
    /// the template and binds from the query string.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class RowMASController : Controller
    {

      
        #region Insert and Update

        /// <summary>
        /// Expects one RowMAS record as JSON in the request body; when the body is absent or cannot
        /// be bound to RowMASDTO, objRowMAS is null and the request is refused with InvalidRequest
        /// before RowMASBL is reached.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateRowMAS([FromBody] RowMASDTO objRowMAS)
        {
            string SuccessOServices = UserInfoConstants.Failure;


            string SuccessOServicesString = null;
            ErrorInfo createRowMASError = null;
            Exception objex = null;
            string token = "";
            string sessionID = "";

            IRowMASBL obj_RowMASBL = null;
            try
            {

                // Both headers are read on every call and passed unchanged to the Utility checks,
                // which alone decide whether they are acceptable; the controller does no checking
                // of its own on them.
                token = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Authentication is checked before authorization, and IsAuthorized overwrites
                // objex through its out parameter, so only what IsAuthorized reports is examined
                // below.
                if (Utility.IsAuthenticated(token, sessionID, out objex))
                    {
                        if (Utility.IsAuthorized(token, sessionID, out objex))
                        {
                            // Reaching this point means IsAuthorized returned true; if it still
                            // set objex, the else branch replaces that exception with a
                            // NotAuthenticatedUser one, so the caller sees that message instead of
                            // the original.
                            if (objex == null)
                            {
                                if (objRowMAS != null)
                                {
                                    obj_RowMASBL = new RowMASBL();
                                    // CreateCustom returns a string, and Json.NET serializes a
                                    // string as a quoted, escaped JSON string literal, so the
                                    // success value handed to GetResult is that text in quotes
                                    // rather than the raw text.
                                    string result = new RowMASBL().CreateCustom(objRowMAS);
                                    SuccessOServicesString = JsonConvert.SerializeObject(result, Utility.JsonSettings());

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
                                // Throwing inside the try sends invalid input and the
                                // authorization message through the same catch as business-layer
                                // exceptions, so every failure reaches the caller in one ErrorInfo
                                // shape.
                                throw objex;
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // Resetting the success value before recording the error means GetResult never
                // receives both a result and an error from this action.
                SuccessOServicesString = null;
                createRowMASError = Utility.GetErrorFromException(ex);

            }

            /*
             * Return Object.
             */


            return Utility.GetResult(SuccessOServicesString, createRowMASError);
        }

        /// <summary>
        /// Mirrors CreateRowMAS step for step but calls UpdateCustom, whose string result is
        /// likewise serialized into a quoted JSON string; the null-body and NotAuthenticatedUser
        /// handling are the same.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateRowMAS([FromBody] RowMASDTO objRowMAS)
        {
            string SuccessOServices = UserInfoConstants.Failure;
          

            string SuccessOServicesString = null;
            ErrorInfo updateRowMASError = null;
            Exception objex = null;
            string token = "";
            string sessionID = "";

            IRowMASBL obj_RowMASBL = null;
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
                                if (objRowMAS != null)
                                {
                                    obj_RowMASBL = new RowMASBL();
                                    string result = new RowMASBL().UpdateCustom(objRowMAS);
                                    SuccessOServicesString = JsonConvert.SerializeObject(result, Utility.JsonSettings());

                               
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
                updateRowMASError = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(SuccessOServicesString, updateRowMASError);
        }

        /// <summary>
        /// Takes no input; after the header checks it returns whatever RowMASBL.ListCustom yields,
        /// serialized to JSON.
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
            RowMASDTO objrowrowMASDTO = null;
            IRowMASBL obj_RowMASBL = null;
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
                                if (objrowrowMASDTO == null)
                                {

                                    obj_RowMASBL = new RowMASBL();

                                    // Unlike the other actions, this call passes no
                                    // Utility.JsonSettings(), so the list is written with
                                    // Json.NET's default settings and whatever JsonSettings
                                    // configures does not apply to it.
                                    SuccessOServicesString = JsonConvert.SerializeObject(new RowMASBL().ListCustom());
                                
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
        /// id binds from the query string or route values; when it is missing or not a number it
        /// stays 0 and fails the positive check below.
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
            RowMASDTO objrowMASDTO = null;
            IRowMASBL obj_RowMASBL = null;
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
                                // Only positive ids reach the business layer; for example, id=0 or
                                // id=-3 produce an InvalidRequest error without calling RowMASBL.
                                if (id > 0)
                                {
                                    obj_RowMASBL = new RowMASBL();
                                    // The record returned by GetById is serialized with the shared
                                    // settings; what comes back when no record matches is decided
                                    // by RowMASBL.
                                    SuccessOServicesString = JsonConvert.SerializeObject(obj_RowMASBL.GetById(id), Utility.JsonSettings());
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
        /// Answers HTTP DELETE PlatformCoreServices/Inventory/RowMAS/Delete?Id=7; parameter binding
        /// ignores case, so id=7 binds as well.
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
            IRowMASBL obj_RowMASBL = null;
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
                                // Only positive Ids are sent to DeleteCustom, and its return value
                                // is serialized with the shared settings.
                                if (Id > 0)
                                {


                                    obj_RowMASBL = new RowMASBL();

                                    SuccessOServicesString = JsonConvert.SerializeObject(new RowMASBL().DeleteCustom(Id), Utility.JsonSettings());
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
        /// Answers HTTP PUT PlatformCoreServices/Inventory/RowMAS/Active?Id=7&amp;Status=true; when
        /// Status is absent it binds to false, so omitting it passes false to RowMASBL.Active.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string SuccessOServices = UserInfoConstants.Failure;


            string SuccessOServicesString = null;
            ErrorInfo objErrorInfo = null;
            Exception objex = null;
            string token = "";
            string sessionID = "";
            IRowMASBL obj_RowMASBL = null;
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
                                // Only positive Ids reach RowMASBL.Active, which receives the
                                // Status flag unchanged; its result is serialized with the shared
                                // settings.
                                if (Id > 0)
                                {


                                    obj_RowMASBL = new RowMASBL();

                                    SuccessOServicesString = JsonConvert.SerializeObject(new RowMASBL().Active(Id, Status), Utility.JsonSettings());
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
                // Same conversion as the other actions: any exception from the header checks, the
                // business call or serialization becomes the ErrorInfo returned to the caller.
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

/*
 * Handles HTTP requests for StockInDetailsTD rows, delegating each operation to
 * StockInDetailsTDBL. Create accepts a whole list of rows in one body, while Update, Get and
 * Delete work on one row at a time. Each action checks the X-Auth-Token and SessionID headers
 * through Utility.IsAuthenticated and then Utility.IsAuthorized, raises an exception itself for
 * bad input, and lets the catch convert every failure into an ErrorInfo. The serialized business
 * result or the error is then combined by Utility.GetResult into the returned string.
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
    /// For example, GetById is reached at GET
    /// PlatformCoreServices/Inventory/StockInDetailsTD/Get?id=9, because the ActionName replaces
    /// [action] in this template.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockInDetailsTDController : Controller
    {
        #region Insert and Update

        /// <summary>
        /// Takes a JSON array of StockInDetailsTDDTO objects as the body, so several detail rows
        /// are created in one request through StockInDetailsTDBL.CreateCustom.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockInDetailsTD([FromBody] List<StockInDetailsTDDTO> objStockInDetailsTD)
        {
            string SuccessOServices = UserInfoConstants.Failure;


            string SuccessOServicesString = null;
            ErrorInfo createStockInDetailsTDError = null;
            Exception objex = null;

            string token = "";
            string sessionID = "";
            IStockInDetailsTDBL obj_StockInDetailsTDBL = null;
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
                            // Only a null list is rejected. An empty array [] binds to a non-null
                            // empty list and is passed to CreateCustom, and a body that is not an
                            // array leaves the parameter null.
                            if (objStockInDetailsTD != null)
                            {
                                obj_StockInDetailsTDBL = new StockInDetailsTDBL();
                                // The CreateCustom result is serialized with the shared Utility
                                // settings and becomes the success value given to GetResult.
                                SuccessOServicesString = JsonConvert.SerializeObject(new StockInDetailsTDBL().CreateCustom(objStockInDetailsTD), Utility.JsonSettings());
                            }
                            else
                            {

                                objex = new Exception(UserInfoConstants.InvalidRequest);

                            }
                        }
                        else
                        {

                            // Raised when IsAuthorized returned true yet reported an exception;
                            // the caller sees NotAuthenticatedUser in place of that exception.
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
                createStockInDetailsTDError = Utility.GetErrorFromException(ex);

            }

            /*
             * Return Object.
             */
            return Utility.GetResult(SuccessOServicesString, createStockInDetailsTDError);
        }

        /// <summary>
        /// Unlike Create, Update takes a single StockInDetailsTDDTO, so a JSON array body does not
        /// bind and is refused with InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockInDetailsTD([FromBody] StockInDetailsTDDTO objStockInDetailsTD)
        {
            string SuccessOServices = UserInfoConstants.Failure;



            string SuccessOServicesString = null;
            ErrorInfo updateStockInDetailsTDError = null;
            Exception objex = null;

            string token = "";
            string sessionID = "";
            IStockInDetailsTDBL obj_StockInDetailsTDBL = null;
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
                            if (objStockInDetailsTD != null)
                            {
                                obj_StockInDetailsTDBL = new StockInDetailsTDBL();
                                // The updated result from StockInDetailsTDBL.Update is serialized
                                // with the shared settings, matching the format of the Create and
                                // Get responses.
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_StockInDetailsTDBL.Update(objStockInDetailsTD), Utility.JsonSettings());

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
                            // Throwing inside the try routes this failure through the catch below,
                            // so it is reported as an ErrorInfo like any business-layer exception.
                            throw objex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SuccessOServicesString = null;
                updateStockInDetailsTDError = Utility.GetErrorFromException(ex);

            }
            return Utility.GetResult(SuccessOServicesString, updateStockInDetailsTDError);
        }

        /// <summary>
        /// Returns the output of StockInDetailsTDBL.List after the header checks; the action reads
        /// no parameters.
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
            StockInDetailsTDDTO objStockInDetailsTD = null;
            IStockInDetailsTDBL obj_StockInDetailsTDBL = null;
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
                            if (objStockInDetailsTD == null)
                            {
                                obj_StockInDetailsTDBL = new StockInDetailsTDBL();
                                // No Utility.JsonSettings() is passed here, so the list is written
                                // with Json.NET defaults rather than the shared settings the other
                                // actions use.
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_StockInDetailsTDBL.List());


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
            StockInDetailsTDDTO objStockInDetailsTD = null;
            IStockInDetailsTDBL obj_StockInDetailsTDBL = null;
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
                            // Only positive ids are looked up; for example, id=0 or a missing id,
                            // which binds as 0, yields InvalidRequest.
                            if (id > 0)
                            {
                                obj_StockInDetailsTDBL = new StockInDetailsTDBL();
                                SuccessOServicesString = JsonConvert.SerializeObject(obj_StockInDetailsTDBL.GetById(id), Utility.JsonSettings());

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
        /// Answers HTTP DELETE PlatformCoreServices/Inventory/StockInDetailsTD/Delete?Id=9 and
        /// removes one detail row by its Id.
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
            IStockInDetailsTDBL obj_StockInDetailsTDBL = null;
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
                            // A positive Id is handed to StockInDetailsTDBL.Delete, and its return
                            // value is serialized with the shared settings.
                            if (Id > 0)
                            {
                                obj_StockInDetailsTDBL = new StockInDetailsTDBL();

                                SuccessOServicesString = JsonConvert.SerializeObject(obj_StockInDetailsTDBL.Delete(Id), Utility.JsonSettings());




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
                // Clearing the success value and recording the converted error means GetResult
                // reports only the failure for this request.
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

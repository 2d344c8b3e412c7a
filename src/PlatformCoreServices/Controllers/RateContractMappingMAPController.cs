/*
 * Exposes rate-contract mapping records over HTTP. Each action reads the X-Auth-Token and
 * SessionID headers and requires Utility.IsAuthenticated and then Utility.IsAuthorized to return
 * true with no exception reported. It checks its input where it takes one and then calls a
 * RateContractMappingMAPBL created for that request. The business result is serialized to JSON
 * with Newtonsoft and wrapped by Utility.GetResult. Input and login failures are raised as
 * exceptions carrying UserInfoConstants messages, so they share one catch block with
 * business-layer errors, and Utility.GetErrorFromException turns them into ErrorInfo.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token expands to the class name without its Controller suffix, and [action]
    /// expands to the ActionName value. For example, Create is reached as POST
    /// PlatformCoreServices/Inventory/RateContractMappingMAP/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class RateContractMappingMAPController : Controller
    {
        /// <summary>
        /// Accepts a JSON array of mappings in the body and passes the whole list to the business
        /// layer's Create in one call. A body that binds to null is rejected with InvalidRequest.
        /// An empty array is not null, so it passes this check and reaches Create.
        /// </summary>
        [HttpPost]
        [ActionName("Create")] 
        public string CreateRateContractMAP([FromBody]List<RateContractMappingMAPDTO> objRateContractDTO)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                // Both credentials come from request headers rather than the body, and they are
                // passed unchanged to the authentication and authorization checks.
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // The && short-circuits, so IsAuthorized runs only after IsAuthenticated returns
                // true. Both calls write the same out variable, so afterwards exp holds what
                // IsAuthorized reported. When either call returns false, this block is skipped.
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    // A check can return true yet still hand back an exception. That case is
                    // treated as a failed login, and the exception is replaced by a
                    // NotAuthenticatedUser one below.
                    if (exp == null)
                    {
                        if (objRateContractDTO != null)
                        {
                            // A fresh business object is created per request; the controller keeps
                            // no instance of it between calls.
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            // Utility.JsonSettings supplies the serializer settings passed here,
                            // so the JSON shape of the Create result follows those settings rather
                            // than Newtonsoft defaults.
                            output = JsonConvert.SerializeObject(objRateContractBL.Create(objRateContractDTO), Utility.JsonSettings());
                        }
                        else
                        {
                            // InvalidRequest is only recorded here; it is thrown together with the
                            // login failure case below.
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Throwing here sends input and login failures into the same catch as
                    // business-layer exceptions, so they reach the client the same way business
                    // errors do.
                    if (exp != null)
                        throw exp;
                }
            }
            catch (Exception ex)
            {
                // Output is cleared so that GetResult receives only the error information for a
                // failed request.
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // GetResult builds the final response string from the serialized payload and the error
            // object. That string is what the action returns, not an IActionResult.
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Follows the same pipeline as Create, but for a single mapping object passed to the
        /// business layer's Update. A null body gives InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateRateContractMappingMAP([FromBody]RateContractMappingMAPDTO objRateContractDTO)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRateContractDTO != null)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.Update(objRateContractDTO), Utility.JsonSettings());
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
                    if (exp != null)
                        throw exp;
                }
            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }
        /// <summary>
        /// Takes no parameters and returns what the business layer's List yields. Unlike the other
        /// actions here, it passes no settings to SerializeObject, so Newtonsoft's default settings
        /// apply to this output.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RateContractMappingMAPDTO objRateContractDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRateContractDTO == null)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.List());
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

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// The id is bound from the route or query string, for example ?Id=12, and a missing or
        /// non-numeric value binds to 0. Values of 0 or below are rejected with InvalidRequest
        /// before any business object is created, so Id=0 never reaches GetById.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int Id)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RateContractMappingMAPDTO objRateContractDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.GetById(Id), Utility.JsonSettings());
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

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Looks up mappings by rate contract rather than by mapping id. The same positive-id rule
        /// applies, so Id=-3 yields an InvalidRequest error.
        /// </summary>
        [HttpGet]
        [ActionName("GetByRateContractId")]
        public string GetByRateContractId(int Id)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RateContractMappingMAPDTO objRateContractDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.GetByRateContractId(Id), Utility.JsonSettings());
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

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Served for HTTP DELETE. A positive Id is passed to the business layer's Delete and its
        /// result is serialized. With an Id of 0 or less there is no else branch, so no business
        /// call is made and no InvalidRequest exception is raised.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.Delete(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Finds mappings by item id, with the same Id &gt; 0 rule and error path as GetById.
        /// </summary>
        [HttpGet]
        [ActionName("GetByItemId")]
        public string GetByItemId(int Id)
        { 

            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RateContractMappingMAPDTO objRateContractDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRateContractMappingMAPBL objRateContractBL = new PlatformBusiness.Business.RateContractMappingMAPBL();
                            output = JsonConvert.SerializeObject(objRateContractBL.GetByItemId(Id), Utility.JsonSettings());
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

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }
    }
    
}

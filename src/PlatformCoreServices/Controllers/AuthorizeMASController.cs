/*
 * Exposes AuthorizeMAS records over HTTP through create, update, list, get-by-id and delete
 * actions, each returning a string built by Utility.GetResult. Every action runs the same
 * sequence: read the X-Auth-Token and SessionID headers, require both Utility.IsAuthenticated and
 * Utility.IsAuthorized to pass, check the input, create a fresh AuthorizeMASBL and serialize what
 * it returns to JSON. Failures raised in that sequence are turned into an ErrorInfo by
 * Utility.GetErrorFromException and logged through Serilog. The caller therefore gets either a
 * JSON payload or an error object through the same GetResult call. No state is shared between
 * requests, because each call builds its own business-layer object.
 */
using CoreDomain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Serilog;
using System;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Paths join the fixed prefix, the class name without its Controller suffix and the ActionName
    /// value, so Create is reached at PlatformCoreServices/Inventory/AuthorizeMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
  
    public class AuthorizeMASController : Controller
    {
        /// API to Save AuthorizeMAS Details
        /// <param name="objAuthorizeMAS">INPUT -> objAuthorizeMAS</param>
        /// <returns>true/false</returns>
        [HttpPost]
        [ActionName("Create")]
        public string CreateAuthorizeMAS([FromBody] AuthorizeMASDTO objAuthorizeMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IAuthorizeMASBL objAuthorizeMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                // The X-Auth-Token value becomes header and the SessionID value becomes token, and
                // both go unchanged to the two checks below. A header that is absent yields an
                // empty string here rather than null.
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    // Both checks write to the same out variable, so when both return true innerEx
                    // holds whatever IsAuthorized wrote last, and a non-null value is replaced by
                    // a NotAuthenticatedUser error. If either check returns false, the whole block
                    // is skipped without any exception. In that case strJsonResult and objError
                    // both stay null, and GetResult receives two nulls.
                    if (innerEx == null)
                    {
                        if (objAuthorizeMAS != null)
                        {
                            // A new business object is created for each request, so no
                            // business-layer state carries over between calls.
                            objAuthorizeMASBL = new AuthorizeMASBL();
                            // Whatever Create returns is serialized with the shared
                            // Utility.JsonSettings(), and that JSON string is the payload
                            // GetResult hands back on success.
                            strJsonResult = JsonConvert.SerializeObject(
                                objAuthorizeMASBL.Create(objAuthorizeMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            // A missing body arrives as a null DTO and is rejected with
                            // InvalidRequest instead of reaching the business layer.
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Throwing here sends input and authentication failures through the same catch
                    // block as business-layer exceptions, so every such failure is reported in one
                    // ErrorInfo shape.
                    if (innerEx != null) throw innerEx;
                }//3-Authenticated
            }
            catch (Exception ex)
            {
                // Clearing the payload makes sure GetResult receives only the error object after a
                // failure.
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
                // The full exception goes to the Serilog log, while the caller only sees the
                // converted ErrorInfo.
                Log.Error(ex, "At Controller: ");
            }

            // On success objError is null and the JSON is passed; after a caught exception the
            // JSON is null and the error is passed.
            return Utility.GetResult(strJsonResult, objError);
        }

        /// API to Update AuthorizeMAS Details
        /// <param name="objAuthorizeMAS">INPUT -> objAuthorizeMAS</param>
        /// <returns>true/false</returns>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateAuthorizeMAS([FromBody] AuthorizeMASDTO objAuthorizeMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IAuthorizeMASBL objAuthorizeMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    if (innerEx == null)
                    {

                        if (objAuthorizeMAS != null)
                        {
                            objAuthorizeMASBL = new AuthorizeMASBL();
                            // Update follows the same pattern as Create: the whole DTO goes to the
                            // business layer's Update and its return value is serialized with the
                            // shared settings. A null body ends in InvalidRequest through the
                            // throw below.
                            strJsonResult = JsonConvert.SerializeObject(
                                objAuthorizeMASBL.Update(objAuthorizeMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;

                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
                Log.Error(ex, "At Controller: ");
            }

            return Utility.GetResult(strJsonResult, objError);
        }

        /// <summary>
        /// Takes no input; a GET to PlatformCoreServices/Inventory/AuthorizeMAS/List returns
        /// whatever the business layer's List yields.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            AuthorizeMASDTO objAuthorizeMAS = null;
            IAuthorizeMASBL objAuthorizeMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    if (innerEx == null)
                    {
                        if (objAuthorizeMAS == null)
                        {
                            objAuthorizeMASBL = new AuthorizeMASBL();
                            // This payload is serialized with Json.NET's default settings rather
                            // than Utility.JsonSettings(), so its formatting follows the library
                            // defaults instead of the shared configuration.
                            strJsonResult = JsonConvert.SerializeObject(objAuthorizeMASBL.List());
                        }
                        else
                        {
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;

                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
                Log.Error(ex, "At Controller: ");
            }

            return Utility.GetResult(strJsonResult, objError);
        }



        /// <summary>
        /// The id is bound from the query string because the route template has no id segment, for
        /// example Get?id=12. A request without it binds id to 0.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            AuthorizeMASDTO objAuthorizeMAS = null;
            IAuthorizeMASBL objAuthorizeMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    if (innerEx == null)
                    {
                        // Only positive ids reach the business layer. For example, ?id=0, ?id=-3
                        // or a missing id all fail this test and produce an InvalidRequest error.
                        if (id > 0)
                        {
                            objAuthorizeMASBL = new AuthorizeMASBL();
                            // Whatever GetById returns for the id is serialized with the shared
                            // settings.
                            strJsonResult = JsonConvert.SerializeObject(
                                objAuthorizeMASBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;

                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
                Log.Error(ex, "At Controller: ");
            }

            return Utility.GetResult(strJsonResult, objError);
        }

        /// API to Delete AuthorizeMAS Details
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IAuthorizeMASBL objAuthorizeMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    if (innerEx == null)
                    {
                        // There is no else branch here. An Id of 0 or below leaves innerEx null,
                        // nothing is thrown, and the action returns GetResult(null, null) without
                        // calling the business layer.
                        if (Id > 0)
                        {
                            objAuthorizeMASBL = new AuthorizeMASBL();
                            // The value returned by Delete becomes the JSON payload of the
                            // response.
                            strJsonResult = JsonConvert.SerializeObject(
                                objAuthorizeMASBL.Delete(Id), Utility.JsonSettings());

                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;

                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
                Log.Error(ex, "At Controller: ");
            }

            return Utility.GetResult(strJsonResult, objError);
        }

    }
}

/*
 * Exposes HTTP endpoints that create, update, list, fetch by id and delete supplier category
 * records, handing each request to SupplierCategoryMASBL and returning its result as a JSON
 * string. Every action follows the same sequence: read the X-Auth-Token and SessionID headers, run
 * Utility.IsAuthenticated and then Utility.IsAuthorized, check the input, call one business method
 * and serialize what it returns. Any exception raised inside the try block is caught and turned
 * into an ErrorInfo by Utility.GetErrorFromException, whether it was built here or thrown by the
 * business layer. Each action ends by passing the JSON and the error to Utility.GetResult, which
 * produces the reply. No state is kept between requests, and each action creates its own business
 * object.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using Newtonsoft.Json;
using PlatformCoreServices;
using Utility = PlatformCoreServices.Utility;
using SupplierCategoryMASBL = PlatformBusiness.Business.SupplierCategoryMASBL;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Attribute routing fills [controller] with the class name minus its Controller suffix and
    /// [action] with each method's ActionName, so this method is reached with a POST to
    /// PlatformCoreServices/Inventory/SupplierCategoryMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierCategoryMASController : Controller
    {

        /// <summary>
        /// The DTO is bound from the JSON body. A missing or unreadable body leaves the parameter
        /// null, and that gets an InvalidRequest error instead of a call to the business layer.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierCategoryMAS([FromBody] SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;


            ISupplierCategoryMASBL objSupplierCategoryMASBL = null;

            try
            {
                // The headers are read through Convert.ToString, so a header the client did not
                // send arrives as an empty string rather than null. Both values go to the checks
                // as they are.
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    // Both checks report through the same out variable, so the authorization call
                    // overwrites whatever the authentication call left there. The &&
                    // short-circuits: if IsAuthenticated returns false, IsAuthorized never runs
                    // and the whole block is skipped, which leaves strJson and objError both null
                    // for GetResult. If exx is non-null here after both checks returned true, it
                    // is replaced by a NotAuthenticatedUser exception instead of being rethrown as
                    // it is.
                    if (exx == null)
                    {
                        if (objSupplierCategoryMAS != null)
                        {
                            objSupplierCategoryMASBL = new PlatformBusiness.Business.SupplierCategoryMASBL();
                            // The business object's return value is serialized with the settings
                            // from Utility.JsonSettings(), and GetResult later wraps the resulting
                            // string.
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMASBL.Create(objSupplierCategoryMAS), Utility.JsonSettings());
                        }
                        else
                            exx = new System.Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Validation failures are thrown rather than returned, so they take the same
                    // catch path as business-layer exceptions and reach the caller as an
                    // ErrorInfo.
                    if (exx != null)
                        throw exx;
                }
            }
            catch (System.Exception ex)
            {
                // Clearing strJson means GetResult is given the error alone whenever anything
                // failed.
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // GetResult runs outside the try block, so an exception thrown by it is not converted
            // into an ErrorInfo here.
            return Utility.GetResult(strJson, objError);
        }

        /// <summary>
        /// Update follows the Create path step for step, including the null-body rule, but ends in
        /// SupplierCategoryMASBL.Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierCategoryMAS([FromBody] SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            ISupplierCategoryMASBL objSupplierCategoryMASBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierCategoryMAS != null)
                        {
                            objSupplierCategoryMASBL = new PlatformBusiness.Business.SupplierCategoryMASBL();
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMASBL.Update(objSupplierCategoryMAS), Utility.JsonSettings());
                        }
                        else
                            exx = new System.Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (exx != null)
                        throw exx;
                }

            }
            catch (System.Exception ex)
            {
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJson, objError);
        }

        /// <summary>
        /// List takes no input, so the two header checks are the only thing that can stop it before
        /// SupplierCategoryMASBL.List is called.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            SupplierCategoryMASDTO objSupplierCategoryMAS = null;

            ISupplierCategoryMASBL objSupplierCategoryMASBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierCategoryMAS == null)
                        {
                            objSupplierCategoryMASBL = new SupplierCategoryMASBL();
                            // Create, Update, Get and Delete pass Utility.JsonSettings() when they
                            // serialize, but this call does not, so Json.NET defaults apply to the
                            // list output.
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMASBL.List());
                        }
                        else
                            exx = new System.Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (exx != null)
                        throw exx;
                }

            }
            catch (System.Exception ex)
            {
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJson, objError);
        }

        /// <summary>
        /// id comes from the query string, and an absent or non-numeric value binds to 0. A call to
        /// .../Get with no id therefore fails the id &gt; 0 test and returns an InvalidRequest
        /// error, while id=7 passes 7 to GetById.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            SupplierCategoryMASDTO objSupplierCategoryMASDTO = null;

            ISupplierCategoryMASBL objSupplierCategoryMAS = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (id > 0)
                        {
                            objSupplierCategoryMAS = new SupplierCategoryMASBL();
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMAS.GetById(id), Utility.JsonSettings());
                        }
                        else
                            exx = new System.Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (exx != null)
                        throw exx;
                }

            }
            catch (System.Exception ex)
            {
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJson, objError);
        }
        /// <summary>
        /// Status is forwarded to the business layer together with Id and is not checked. When Id
        /// is 0 or negative, nothing is called and no exception is raised, so GetResult receives
        /// null for both of its arguments instead of an InvalidRequest error.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id,int Status)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            ISupplierCategoryMASBL objSupplierCategoryMASBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (Id > 0)
                        {
                            objSupplierCategoryMASBL = new SupplierCategoryMASBL();
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMASBL.Delete(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (exx != null)
                        throw exx;
                }

            }
            catch (System.Exception ex)
            {
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strJson, objError);
        }
    }
}

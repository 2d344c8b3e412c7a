/*
 * Handles supplier contact records over HTTP. Create and update take a whole list of
 * SupplierContactDetailsDTO in one request, while the other actions work on single records or the
 * full listing. Each request's X-Auth-Token and SessionID headers go through
 * Utility.IsAuthenticated and Utility.IsAuthorized before the input is checked and
 * SupplierContactDetailsBL is called. Create and update are routed to the business layer's
 * CreateCustom and UpdateCustom methods, which receive the list as it was sent. Every action
 * returns the string built by Utility.GetResult, and exceptions raised inside the try blocks are
 * first converted by Utility.GetErrorFromException.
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
using System.Collections.Generic;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// With attribute routing these actions live under
    /// PlatformCoreServices/Inventory/SupplierContactDetails/, for example an HTTP DELETE to
    /// .../SupplierContactDetails/Delete?Id=3.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierContactDetailsController : Controller
    {

        /// <summary>
        /// The body must be a JSON array of contact DTOs. A body that is missing or cannot be read
        /// as such a list binds as null and is refused with InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierContactDetails([FromBody] List<SupplierContactDetailsDTO> objSupplierContactDetails)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;


            ISupplierContactDetailsBL objSupplierContactDetailsBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        // Only null is rejected here. An empty array passes this test and is
                        // forwarded to CreateCustom with zero items, and the individual items are
                        // not checked here.
                        if (objSupplierContactDetails != null)
                        {
                            objSupplierContactDetailsBL = new PlatformBusiness.Business.SupplierContactDetailsBL();
                            // CreateCustom receives the whole list in one call on a new
                            // SupplierContactDetailsBL, and its return value is serialized with
                            // Utility.JsonSettings().
                            strJson = JsonConvert.SerializeObject(new PlatformBusiness.Business.SupplierContactDetailsBL().CreateCustom(objSupplierContactDetails), Utility.JsonSettings());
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
        /// Update follows the same list-based path as Create but ends in UpdateCustom, and the same
        /// null and empty-list rules apply.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierContactDetails([FromBody] List<SupplierContactDetailsDTO> objSupplierContactDetails)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            ISupplierContactDetailsBL objSupplierContactDetailsBL = null;

            try
            {
                // Both headers are read on every request, and the list is only looked at after
                // both checks succeed.
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierContactDetails != null)
                        {
                            objSupplierContactDetailsBL = new PlatformBusiness.Business.SupplierContactDetailsBL();
                            strJson = JsonConvert.SerializeObject(new PlatformBusiness.Business.SupplierContactDetailsBL().UpdateCustom(objSupplierContactDetails), Utility.JsonSettings());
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
        /// Lists all contact records through SupplierContactDetailsBL.List, with no filter or
        /// paging parameter at this level.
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

            SupplierContactDetailsDTO objSupplierContactDetails = null;

            ISupplierContactDetailsBL objSupplierContactDetailsBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierContactDetails == null)
                        {
                            objSupplierContactDetailsBL = new SupplierContactDetailsBL();
                            // This call is serialized without Utility.JsonSettings(), so
                            // Json.NET's default settings govern the list output.
                            strJson = JsonConvert.SerializeObject(objSupplierContactDetailsBL.List());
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
        /// Looks up one contact by an id taken from the query string. An id of 0, a negative id or
        /// a missing id gives InvalidRequest, while id=5 is passed on to GetById.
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

            SupplierContactDetailsDTO objSupplierContactDetailsDTO = null;

            ISupplierContactDetailsBL objSupplierContactDetails = null;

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
                            objSupplierContactDetails = new SupplierContactDetailsBL();
                            strJson = JsonConvert.SerializeObject(objSupplierContactDetails.GetById(id), Utility.JsonSettings());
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
        /// Only a positive Id leads to SupplierContactDetailsBL.Delete. For Id=0 the method falls
        /// through with no call and no error, and GetResult is given null for both the JSON and the
        /// error.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            ISupplierContactDetailsBL  objSupplierContactDetailsBL = null;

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
                            objSupplierContactDetailsBL = new SupplierContactDetailsBL();
                            strJson = JsonConvert.SerializeObject(objSupplierContactDetailsBL.Delete(Id), Utility.JsonSettings());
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
            // GetResult sits after the catch, so it runs on every path, including the one where a
            // header check returned false.
            return Utility.GetResult(strJson, objError);
        }
    }
}

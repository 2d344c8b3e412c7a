/*
 * Serves the product-type records over HTTP. It provides create, update, list, get by id, delete
 * and activate actions, a request for a product start value, and a list filtered by a hospital id.
 * Each action runs the same sequence: read the X-Auth-Token and SessionID headers, pass them to
 * Utility.IsAuthenticated and then Utility.IsAuthorized, check the input, and call a new
 * ProductTypeMASBL. The business result is serialized to JSON, and any exception is caught and
 * converted by Utility.GetErrorFromException. The action returns Utility.GetResult's combination
 * of the JSON and the error. Nothing is shared between requests.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The template resolves to PlatformCoreServices/Inventory/ProductTypeMAS/{ActionName}, so the
    /// start value is fetched with GET .../ProductTypeMAS/GetProductStartValue.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]

    public class ProductTypeMASController : Controller
    {


        /// <summary>
        /// Creates a product type from the JSON body. A body that binds to null is refused with
        /// InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string
            CreateProductTypeMAS([FromBody] ProductTypeMASDTO objProductTypeMAS)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // The two checks are nested, so IsAuthorized is only consulted once
                // IsAuthenticated returns true. A false from either skips everything below and
                // leads to GetResult(null, null). Because both write objException, the second
                // call's value is the one tested next.
                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        // Even with both checks returning true, a non-null exception from
                        // IsAuthorized is replaced by a NotAuthenticatedUser error.
                        if (objException == null)
                        {
                            #endregion

                            if (objProductTypeMAS != null)
                            {
                                IProductTypeMASBL objIProductTypeMASBL = new ProductTypeMASBL();
                                // CreateCustom's result is serialized with Utility.JsonSettings()
                                // and becomes the success payload.
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.CreateCustom(objProductTypeMAS), Utility.JsonSettings());

                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        // Throwing here sends input and authorization errors through the same
                        // catch as failures from the business layer.
                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }


        /// <summary>
        /// Update uses POST with the full DTO in the body. A null DTO yields InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string
         UpdateProductTypeMAS([FromBody] ProductTypeMASDTO objProductTypeMAS)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            if (objProductTypeMAS != null)
                            {
                                IProductTypeMASBL objIProductTypeMASBL = new ProductTypeMASBL();
                                // The whole DTO goes to UpdateCustom, so the record to change is
                                // identified from the DTO itself.
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.UpdateCustom(objProductTypeMAS), Utility.JsonSettings());

                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }

        /// <summary>
        /// Lists all product types, using only the auth headers as input.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            ProductTypeMASDTO objProductTypeMAS = null;
            IProductTypeMASBL ObjProductTypeMAS = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            if (objProductTypeMAS == null)
                            {
                                ObjProductTypeMAS = new ProductTypeMASBL();
                                // ListCustom's result is serialized with Json.NET's default
                                // settings rather than Utility.JsonSettings().
                                strResult = JsonConvert.SerializeObject(ObjProductTypeMAS.ListCustom());
                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }

        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            ProductTypeMASDTO objProductTypeMAS = null;
            IProductTypeMASBL objIProductTypeMASBL = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            // Only positive ids are looked up. For example, id=0 (the value an
                            // absent id binds to) gives InvalidRequest, while id=3 calls
                            // GetByIdCustom(3).
                            if (id > 0)
                            {
                                objIProductTypeMASBL = new ProductTypeMASBL();
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.GetByIdCustom(id), Utility.JsonSettings());


                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }
        /// <summary>
        /// Returns the value from the business layer's GetProductStartValue. It takes no
        /// parameters, only the auth headers.
        /// </summary>
        [HttpGet]
        [ActionName("GetProductStartValue")]
        public string GetProductStartValue()
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            ProductTypeMASDTO objProductTypeMAS = null;
            IProductTypeMASBL objIProductTypeMASBL = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            if (objProductTypeMAS == null)
                            {
                                objIProductTypeMASBL = new ProductTypeMASBL();
                                // The start value is serialized with default Json.NET settings, so
                                // a plain number or string comes back as its JSON text inside the
                                // result.
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.GetProductStartValue());


                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }
        /// <summary>
        /// This is used to Delete ProductTypeMAS
        /// </summary>
        /// <param name="Id"></param>

        /// <returns></returns>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;

            IProductTypeMASBL objIProductTypeMASBL = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            // With a non-positive Id there is no else branch, so DeleteCustom is
                            // skipped, no error is raised, and GetResult(null, null) is returned.
                            if (Id > 0)
                            {
                                objIProductTypeMASBL = new ProductTypeMASBL();
                                // The serialized return value of DeleteCustom is what the client
                                // sees as the outcome of the deletion.
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.DeleteCustom(Id), Utility.JsonSettings());


                            }

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }



        /// <summary>
        /// This is used to active ProductTypeMAS
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Status"></param>

        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;

            IProductTypeMASBL objIProductTypeMASBL = null;
            #region "Service Authentication and Authorization
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            // As in Delete, a non-positive Id silently skips the business call.
                            // For example, Id=-1 with Status=true returns GetResult(null, null).
                            if (Id > 0)
                            {
                                objIProductTypeMASBL = new ProductTypeMASBL();
                                // Status is forwarded unchanged, so one PUT endpoint both
                                // activates and deactivates. For example, Active?Id=8&Status=true
                                // calls Active(8, true).
                                strResult = JsonConvert.SerializeObject(objIProductTypeMASBL.Active(Id, Status), Utility.JsonSettings());


                            }

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, objResult);
        }


        /// <summary>
        /// Lists product types for the hospital given in the Hospital_id query value. The value is
        /// a string and is not checked here.
        /// </summary>
        [HttpGet]
        [ActionName("HMSProductTypeList")]
        public string HMSProductTypeList(string Hospital_id)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            ProductTypeMASDTO objProductTypeMAS = null;
            IProductTypeMASBL ObjProductTypeMAS = null;
            #region "Service Authentication and Authorization
            try
            {
                // The same token and session headers are required here as for the unfiltered List.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            if (objProductTypeMAS == null)
                            {
                                ObjProductTypeMAS = new ProductTypeMASBL();
                                // Hospital_id is passed on as received, so an omitted query value
                                // reaches HMSProductTypeList as null. The result is serialized
                                // with default Json.NET settings.
                                strResult = JsonConvert.SerializeObject(ObjProductTypeMAS.HMSProductTypeList(Hospital_id));
                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                strResult = null;
                // Any failure, including one thrown by HMSProductTypeList for a bad Hospital_id,
                // ends up as the ErrorInfo returned to the client.
                objResult = Utility.GetErrorFromException(ex);
            }

            // The response is either the serialized list or the error info, never both.
            return Utility.GetResult(strResult, objResult);
        }

    }
}

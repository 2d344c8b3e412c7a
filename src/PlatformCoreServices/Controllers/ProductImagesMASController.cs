/*
 * Provides HTTP endpoints to create, update, list, fetch by id and delete product image records,
 * each returning a string. Each action reads the X-Auth-Token and SessionID headers, runs
 * Utility's authentication and authorization checks, and validates its input. It then creates a
 * new ProductImagesMASBL and serializes that object's result with Json.NET. Any exception is
 * converted to ErrorInfo by Utility.GetErrorFromException. Utility.GetResult combines the JSON
 * text and the error info into the response string. The business calls are the plain Create,
 * Update, List, GetById and Delete methods, and this controller has no Active action.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using CoreDomain;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The template resolves to PlatformCoreServices/Inventory/ProductImagesMAS/{ActionName}, for
    /// example GET .../ProductImagesMAS/Get?id=4.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]

    public class ProductImagesMASController : Controller
    {


        /// <summary>
        /// Creates an image record from the JSON body. The request is refused with InvalidRequest
        /// when the body binds to null.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string
            CreateProductImagesMAS([FromBody] ProductImagesMASDTO objProductImagesMAS)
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

                // Authorization is tried only after authentication returns true. If either returns
                // false, the whole body is skipped and both values passed to GetResult stay null.
                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        if (objException == null)
                        {
                            #endregion

                            // The null-body error is stored rather than thrown here, so it leaves
                            // through the shared throw after the authorization branch.
                            if (objProductImagesMAS != null)
                            {
                                IProductImagesMASBL objIProductImagesMASBL = new ProductImagesMASBL();
                                // This calls the business object's Create, not a CreateCustom
                                // variant. The result is serialized with Utility.JsonSettings().
                                strResult = JsonConvert.SerializeObject(objIProductImagesMASBL.Create(objProductImagesMAS), Utility.JsonSettings());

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
                // Dropping strResult ensures an error response carries only the ErrorInfo built
                // from the caught exception.
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            // Exactly one of strResult and objResult is set on the success and error paths, and
            // GetResult's string is the response body.
            return Utility.GetResult(strResult, objResult);
        }


        /// <summary>
        /// Update is exposed as POST with the full DTO in the body. It goes through the same null
        /// check as Create.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string
         UpdateProductImagesMAS([FromBody] ProductImagesMASDTO objProductImagesMAS)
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

                            if (objProductImagesMAS != null)
                            {
                                IProductImagesMASBL objIProductImagesMASBL = new ProductImagesMASBL();
                                // The DTO is handed over whole, so the business layer must find
                                // the target record from the DTO's own fields.
                                strResult = JsonConvert.SerializeObject(objIProductImagesMASBL.Update(objProductImagesMAS), Utility.JsonSettings());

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
        /// Returns all image records and takes no input beyond the two auth headers.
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
            ProductImagesMASDTO objProductImagesMAS = null;
            IProductImagesMASBL ObjProductImageMAS = null;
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

                            if (objProductImagesMAS == null)
                            {
                                ObjProductImageMAS = new ProductImagesMASBL();
                                // The List result is serialized with Json.NET's default settings,
                                // unlike the calls that pass Utility.JsonSettings().
                                strResult = JsonConvert.SerializeObject(ObjProductImageMAS.List());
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
            ProductImagesMASDTO objProductImagesMAS = null;
            IProductImagesMASBL objIProductImagesMASBL = null;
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

                            // Only positive ids are looked up. For example, id=0 (also what an
                            // absent id binds to) yields an InvalidRequest error, while id=12
                            // calls GetById(12).
                            if (id > 0)
                            {
                                objIProductImagesMASBL = new ProductImagesMASBL();
                                strResult = JsonConvert.SerializeObject(objIProductImagesMASBL.GetById(id), Utility.JsonSettings());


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
        /// This is used to Delete ProductImagesMAS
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

            IProductImagesMASBL objIProductImagesMASBL = null;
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

                            // A non-positive Id has no else branch, so Delete is not called, no
                            // error is raised, and GetResult(null, null) is returned.
                            if (Id > 0)
                            {
                                objIProductImagesMASBL = new ProductImagesMASBL();
                                strResult = JsonConvert.SerializeObject(objIProductImagesMASBL.Delete(Id), Utility.JsonSettings());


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

            // Same result assembly as the other actions: either the serialized deletion result or
            // the ErrorInfo from the catch block.
            return Utility.GetResult(strResult, objResult);
        }

    }
}

/*
 * Serves HTTP endpoints for supplier-to-category mapping records, delegating each operation to
 * SupplierCategoryMappingBL and returning its result as JSON. Besides create, update, fetch by id
 * and delete, it offers two listings and two lookups, one by a single category id and one by a
 * string of category ids. Each action reads the X-Auth-Token and SessionID headers, passes them
 * through Utility.IsAuthenticated and Utility.IsAuthorized, validates its input, and only then
 * calls the business layer. Failures are thrown inside the try block and converted by
 * Utility.GetErrorFromException. Utility.GetResult then builds the reply from either the JSON or
 * the error.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using Newtonsoft.Json;
using PlatformCoreServices;
using Utility = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes resolve to PlatformCoreServices/Inventory/SupplierCategoryMapping/ followed by the
    /// ActionName, for example .../SupplierCategoryMapping/GetByCategoryId?CategoryId=4.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierCategoryMappingController : Controller
    {

        /// <summary>
        /// A null mapping is rejected with InvalidRequest before any business object is created.
        /// The mapping is null when the request body is absent or cannot be read as a
        /// SupplierCategoryMappingDTO.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierCategoryMapping([FromBody] SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;


            ISupplierCategoryMappingBL objSupplierCategoryMappingBL = null;

            try
            {
                // The token and session id are taken only from headers, so no query or body value
                // can supply them.
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    // exx holds what IsAuthorized put there, because that call ran last and
                    // overwrote the authentication result. Any non-null value at this point is
                    // discarded and replaced by a NotAuthenticatedUser exception, so the message
                    // from the utility is not what the caller receives.
                    if (exx == null)
                    {
                        if (objSupplierCategoryMapping != null)
                        {
                            objSupplierCategoryMappingBL = new SupplierCategoryMappingBL();
                            // Whatever SupplierCategoryMappingBL.Create returns is serialized as
                            // it is, and this action does not inspect it for success.
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMappingBL.Create(objSupplierCategoryMapping), Utility.JsonSettings());
                        }
                        else
                            exx = new System.Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        exx = new System.Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Throwing here hands the InvalidRequest or NotAuthenticatedUser exception to
                    // the catch below, which converts it the same way as a business-layer failure.
                    if (exx != null)
                        throw exx;
                }
            }
            catch (System.Exception ex)
            {
                // strJson is reset on every failure so that GetResult is driven by objError alone.
                strJson = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // When both checks pass, exactly one of strJson and objError is set before this call.
            // When a check returns false, both are null.
            return Utility.GetResult(strJson, objError);
        }

        /// <summary>
        /// Update mirrors Create, including the null-body check, but hands the DTO to
        /// SupplierCategoryMappingBL.Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierCategoryMapping([FromBody] SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            ISupplierCategoryMappingBL objSupplierCategoryMappingBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierCategoryMapping != null)
                        {
                            objSupplierCategoryMappingBL = new SupplierCategoryMappingBL();
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMappingBL.Update(objSupplierCategoryMapping), Utility.JsonSettings());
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
        /// The List action is served by the business layer's ListCustom method.
        /// SupplierCategoryMappingBL.List is reached through the ListView action instead.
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

            SupplierCategoryMappingDTO objSupplierCategoryMapping = null;

            ISupplierCategoryMappingBL objSupplierCategoryMappingBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierCategoryMapping == null)
                        {
                            objSupplierCategoryMappingBL = new SupplierCategoryMappingBL();
                            // ListCustom runs on a SupplierCategoryMappingBL created inline. Its
                            // result is serialized with Json.NET defaults, not
                            // Utility.JsonSettings().
                            strJson = JsonConvert.SerializeObject(new SupplierCategoryMappingBL().ListCustom());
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
        /// ListView exposes SupplierCategoryMappingBL.List. It takes no parameters, so only the
        /// header checks can stop it.
        /// </summary>
        [HttpGet]
        [ActionName("ListView")]
        public string ListView()
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            SupplierCategoryMappingDTO objSupplierCategoryMapping = null;

            ISupplierCategoryMappingBL objSupplierCategoryMappingBL = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (objSupplierCategoryMapping == null)
                        {
                            objSupplierCategoryMappingBL = new SupplierCategoryMappingBL();
                            // As with the List action, this output uses Json.NET's default
                            // settings rather than Utility.JsonSettings().
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMappingBL.List());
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
        /// A missing id binds to 0 and is rejected. A value such as id=12 goes straight to GetById,
        /// and whatever comes back is serialized; a null result becomes the text null.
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

            SupplierCategoryMappingDTO objSupplierCategoryMappingDTO = null;

            ISupplierCategoryMappingBL objSupplierCategoryMapping = null;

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
                            objSupplierCategoryMapping = new SupplierCategoryMappingBL();
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMapping.GetById(id), Utility.JsonSettings());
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
        /// CategoryId must be positive, so a request such as ?CategoryId=0, or one without the
        /// parameter, ends in an InvalidRequest error.
        /// </summary>
        [HttpGet]
        [ActionName("GetByCategoryId")]
        public string GetByCategoryId(int CategoryId)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            SupplierCategoryMappingDTO objSupplierCategoryMappingDTO = null;

            ISupplierCategoryMappingBL objSupplierCategoryMapping = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        if (CategoryId > 0)
                        {
                            objSupplierCategoryMapping = new SupplierCategoryMappingBL();
                            // The lookup runs on a SupplierCategoryMappingBL created inline, and
                            // its result is serialized with Utility.JsonSettings().
                            strJson = JsonConvert.SerializeObject(new SupplierCategoryMappingBL().GetByCategoryId(CategoryId), Utility.JsonSettings());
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
        /// Delete takes only the mapping Id from the query string. A value of 0 or less skips the
        /// business call without raising InvalidRequest, so the reply is built from two nulls.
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

            ISupplierCategoryMappingBL objSupplierCategoryMappingBL = null;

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
                            objSupplierCategoryMappingBL = new SupplierCategoryMappingBL();
                            // The business layer's Delete result is returned serialized. Any
                            // exception that Delete throws becomes an ErrorInfo in the catch
                            // below.
                            strJson = JsonConvert.SerializeObject(objSupplierCategoryMappingBL.Delete(Id), Utility.JsonSettings());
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

        /// <summary>
        /// CategoryIds arrives as a single string and is handed to the business layer unparsed;
        /// this action neither splits it nor checks what it contains.
        /// </summary>
        [HttpGet]
        [ActionName("GetSupplierByMultipleCategory")]
        public string GetSupplierByMultipleCategory(string CategoryIds)
        {
            string json = UserInfoConstants.Failure;
            string strJson = null;
            ErrorInfo objError = null;
            System.Exception exx = null;
            string xAuthToken = string.Empty;
            string xSessionId = string.Empty;

            SupplierCategoryMappingDTO objSupplierCategoryMappingDTO = null;

            ISupplierCategoryMappingBL objSupplierCategoryMapping = null;

            try
            {
                xAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                xSessionId = Convert.ToString(Request.Headers["SessionID"]);

                //Validate Authentication and Authorization
                if (Utility.IsAuthenticated(xAuthToken, xSessionId, out exx) && Utility.IsAuthorized(xAuthToken, xSessionId, out exx))
                {
                    if (exx == null)
                    {
                        // Only the exact empty string is refused. A null CategoryIds is not equal
                        // to "" under C# string comparison, so it passes this test and reaches
                        // GetSupplierByMultipleCategory, and so does a string of spaces.
                        if (CategoryIds != "")
                        {
                            objSupplierCategoryMapping = new SupplierCategoryMappingBL();
                            strJson = JsonConvert.SerializeObject(new SupplierCategoryMappingBL().GetSupplierByMultipleCategory(CategoryIds), Utility.JsonSettings());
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
    }
}

/*
 * Exposes HTTP endpoints that create, update, list, fetch and delete store-category mappings, each
 * returning a JSON string. Every action follows the same sequence: it reads the X-Auth-Token and
 * SessionID headers, runs Utility.IsAuthenticated and then Utility.IsAuthorized, checks its input,
 * calls one StoreCategoryMappingBL method and serializes the result with Newtonsoft.Json. Any
 * failure is raised as an exception inside the try block, and the catch turns it into an
 * ErrorInfo. Utility.GetResult then builds the response from the data string and the ErrorInfo, so
 * callers always get a string rather than an HTTP error status.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token becomes the class name without its Controller suffix, and [action]
    /// becomes the ActionName value, so Create is served at
    /// PlatformCoreServices/Inventory/StoreCategoryMapping/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StoreCategoryMappingController : Controller
    {

        /// <summary>
        /// Creates a mapping from the JSON body through StoreCategoryMappingBL.CreateCustom and
        /// returns the serialized result of that call.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStoreCategoryMapping([FromBody] StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;

            IStoreCategoryMappingBL objCore = null;
            try
            {
                // Convert.ToString on the header value gives an empty string, not null, when the
                // header is absent, so the checks below always receive a string.
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // The && short-circuits, so IsAuthorized runs only after IsAuthenticated returns
                // true, and its out value replaces the one from IsAuthenticated. If either check
                // returns false, the whole block is skipped, and GetResult receives null data and
                // null error info.
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    // Both checks returned true but one of them still reported an exception
                    // through the out parameter, and that case is answered as an unauthenticated
                    // user.
                    if (ex == null)
                    {
                        
                        // An absent body leaves the bound DTO null, and that is reported as
                        // InvalidRequest rather than being passed to the business layer.
                        if (objStoreCategoryMapping != null)
                        {
                            objCore = new StoreCategoryMappingBL();
                            // Utility.JsonSettings() is passed here, so the created entity is
                            // serialized with the shared settings, not the Newtonsoft defaults.
                            data = JsonConvert.SerializeObject(new StoreCategoryMappingBL().CreateCustom(objStoreCategoryMapping), Utility.JsonSettings());

                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    } 
                    // Throwing here sends validation and authentication errors through the same
                    // catch as business-layer failures, so one code path builds every error
                    // response.
                    if (ex != null)
                    {
                        throw ex;
                    }
                }

               
            }
            catch (Exception io)
            {
                // Clearing data ensures that a result already serialized before a later failure
                // never reaches the response alongside the error.
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            // On success objErrorInfo is null and data holds the JSON; on failure data is null and
            // objErrorInfo describes the exception.
            return Utility.GetResult(data, objErrorInfo);
        }

        /// <summary>
        /// Same flow as Create, but the body goes to UpdateCustom, and only a null body is rejected
        /// before the business call.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStoreCategoryMapping([FromBody] StoreCategoryMappingDTO objStoreCategoryMapping)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;

            IStoreCategoryMappingBL objCore = null;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {

                        if (objStoreCategoryMapping != null)
                        {
                            objCore = new StoreCategoryMappingBL();
                            data = JsonConvert.SerializeObject(new StoreCategoryMappingBL().UpdateCustom(objStoreCategoryMapping), Utility.JsonSettings());
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }
                }


            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }

        /// <summary>
        /// Returns every mapping from StoreCategoryMappingBL.List, and it takes no input, so only
        /// the two header checks can reject the request.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;
            StoreCategoryMappingDTO objPattern = null;
            IStoreCategoryMappingBL objCore;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        if (objPattern == null)
                        {
                            objCore = new StoreCategoryMappingBL();
                            // No JsonSettings are passed, so the list uses Newtonsoft's default
                            // serialization, unlike the Create, Update, Get and Delete results.
                            data =JsonConvert.SerializeObject(objCore.List());
                            
                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    } 
                }

               
            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }

        /// <summary>
        /// Same flow as List, but it returns StoreCategoryMappingBL.ListCustom, serialized with
        /// default settings.
        /// </summary>
        [HttpGet]
        [ActionName("ListCustom")]
        public string ListCustom()
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;
            StoreCategoryMappingDTO objPattern = null;
            IStoreCategoryMappingBL objCore;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        if (objPattern == null)
                        {
                            objCore = new StoreCategoryMappingBL();
                            data = JsonConvert.SerializeObject(new StoreCategoryMappingBL().ListCustom());

                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }
                }


            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }

        /// <summary>
        /// StoreId is bound from the request, for example GetCategoryByStoreId?StoreId=7, and it is
        /// handed to the business layer without a range check, so a missing value reaches it as 0.
        /// </summary>
        [HttpGet]
        [ActionName("GetCategoryByStoreId")]
        public string GetCategoryByStoreId(int StoreId)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;
            StoreCategoryMappingDTO objPattern = null;
            IStoreCategoryMappingBL objCore;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        if (objPattern == null)
                        {
                            objCore = new StoreCategoryMappingBL();
                            // The categories for the store are serialized with default settings,
                            // and an empty result still produces a JSON value, not an error.
                            data = JsonConvert.SerializeObject(new StoreCategoryMappingBL().GetCategoryByStoreId(StoreId));

                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }
                }


            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }
        /// <summary>
        /// Looks up one mapping by id, for example Get?id=5. A missing id binds to the int default
        /// 0 and fails the positive check below.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;
            StoreCategoryMappingDTO objPattern = null;
            IStoreCategoryMappingBL objCore;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        // Any id of zero or less, for example id=0 or id=-3, becomes an
                        // InvalidRequest error and never reaches GetById.
                        if (id > 0)
                        {
                            objCore = new StoreCategoryMappingBL();
                            // The business call runs on objCore, and its result is serialized with
                            // the shared JsonSettings.
                            data = JsonConvert.SerializeObject(objCore.GetById(id), Utility.JsonSettings());

                        }
                        else
                        {
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }
                }


            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }
        /// <summary>
        /// Removes a mapping through DeleteCustom in response to an HTTP DELETE, for example
        /// Delete?Id=12.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;

            IStoreCategoryMappingBL objCore = null;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        // For an Id of zero or less no exception is set, so nothing is thrown, and
                        // GetResult receives null for both data and error info.
                        if (Id > 0)
                        {
                            objCore = new StoreCategoryMappingBL();
                            // The value returned by DeleteCustom is serialized as the response
                            // data with the shared JsonSettings.
                            data = JsonConvert.SerializeObject(new StoreCategoryMappingBL().DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (ex != null)
                    {
                        throw ex;
                    }
                }

                
            }
            catch (Exception io)
            {
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }
    }
}

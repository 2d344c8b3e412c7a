/*
 * Exposes HTTP endpoints that create, update, list, fetch and delete StoreMappingMAP records, and
 * each one answers with a JSON string. Each action checks the X-Auth-Token and SessionID headers
 * through Utility.IsAuthenticated and Utility.IsAuthorized, validates its input and then makes one
 * call on StoreMappingMAPBL. Errors are thrown inside the try block and converted by
 * Utility.GetErrorFromException, so that Utility.GetResult always receives either data or an
 * ErrorInfo built from the exception.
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
    /// With this template the controller is reached under
    /// PlatformCoreServices/Inventory/StoreMappingMAP/, followed by the ActionName, such as Update
    /// or List.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StoreMappingMAPController : Controller
    {

        /// <summary>
        /// Creates a record through StoreMappingMAPBL.CreateCustom from the JSON body and returns
        /// the serialized outcome of that call.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStoreMappingMAP([FromBody] StoreMappingMAPDTO objStoreMappingMAP)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;

            IStoreMappingMAPBL objCore = null;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // IsAuthorized runs only when IsAuthenticated returns true and overwrites ex. A
                // false result from either check skips the block, so no error info is produced.
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    // A true result paired with a reported exception is treated as an
                    // unauthenticated user.
                    if (ex == null)
                    {

                        // A null DTO becomes InvalidRequest before any business call is made.
                        if (objStoreMappingMAP != null)
                        {
                            objCore = new StoreMappingMAPBL();
                            data = JsonConvert.SerializeObject(new StoreMappingMAPBL().CreateCustom(objStoreMappingMAP), Utility.JsonSettings());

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
                        // Throwing here hands the error to the catch below, which is the only
                        // place an ErrorInfo is built.
                        throw ex;
                    }
                }


            }
            catch (Exception io)
            {
                // Data is nulled so that an error response never carries a partial result.
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            return Utility.GetResult(data, objErrorInfo);
        }

        /// <summary>
        /// Mirrors Create but calls UpdateCustom, and it rejects only a null body before the
        /// business call.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStoreMappingMAP([FromBody] StoreMappingMAPDTO objStoreMappingMAP)
        {
            string result = UserInfoConstants.Failure;
            string data = null;

            ErrorInfo objErrorInfo = null;
            Exception ex = null;
            string header; string sessionID;

            IStoreMappingMAPBL objCore = null;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {

                        if (objStoreMappingMAP != null)
                        {
                            objCore = new StoreMappingMAPBL();
                            data = JsonConvert.SerializeObject(new StoreMappingMAPBL().UpdateCustom(objStoreMappingMAP), Utility.JsonSettings());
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
        /// Returns all records from StoreMappingMAPBL.List. It has no parameters, so only the
        /// header checks can fail before the call.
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
            StoreMappingMAPDTO objPattern = null;
            IStoreMappingMAPBL objCore;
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
                            objCore = new StoreMappingMAPBL();
                            // This call uses Newtonsoft's default settings, while Create, Update,
                            // Get and Delete use Utility.JsonSettings().
                            data =JsonConvert.SerializeObject( objCore.List());
                          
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
        /// Fetches one record by id, for example Get?id=9. An absent id binds as 0 and is rejected
        /// below.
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
            StoreMappingMAPDTO objPattern = null;
            IStoreMappingMAPBL objCore;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        // An id of zero or less raises InvalidRequest, so GetById only ever
                        // receives positive values.
                        if (id > 0)
                        {
                            objCore = new StoreMappingMAPBL();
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
        /// Handles an HTTP DELETE such as Delete?Id=4 and, unlike the category controller, calls
        /// the plain Delete method of the business class.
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

            IStoreMappingMAPBL objCore = null;
            try
            {
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(header, sessionID, out ex) && Utility.IsAuthorized(header, sessionID, out ex))
                {
                    if (ex == null)
                    {
                        // An Id of zero or less sets no exception, so the response is GetResult
                        // with null data and null error info.
                        if (Id > 0)
                        {
                            objCore = new StoreMappingMAPBL();
                            // The return value of Delete is serialized with the shared
                            // JsonSettings as the response data.
                            data = JsonConvert.SerializeObject(objCore.Delete(Id), Utility.JsonSettings());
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
                // Any exception from the header checks, the business layer or serialization ends
                // here, with data cleared and the error converted.
                data = null;
                objErrorInfo = Utility.GetErrorFromException(io);
            }

            // GetResult receives either the JSON data or the error info, or both as null when a
            // check fails without raising an exception.
            return Utility.GetResult(data, objErrorInfo);
        }
    }
}

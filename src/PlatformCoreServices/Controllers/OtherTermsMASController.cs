/*
 * Provides HTTP endpoints for records of type OtherTermsMASDTO: create, update, list, get by id,
 * delete and setting active status. Each request is checked with both Utility.IsAuthenticated and
 * Utility.IsAuthorized before OtherTermsMASBL is called. Create, update, list and delete go
 * through the business layer's CreateCustom, UpdateCustom, ListCustom and DeleteCustom methods,
 * while get and active call GetById and Active. Every result is serialized with Newtonsoft.Json
 * and returned through Utility.GetResult. Any exception inside the try block, including those
 * raised here for invalid input or failed checks, becomes an ErrorInfo through
 * Utility.GetErrorFromException.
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
    /// Actions resolve under PlatformCoreServices/Inventory/OtherTermsMAS/ followed by the
    /// ActionName value.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class OtherTermsMASController : Controller
    {
        /// <summary>
        /// Takes the record as a JSON body. A body that binds to null is rejected with
        /// InvalidRequest.
        /// </summary>
        [HttpPost, ActionName("Create")]
        public string CreateOtherTermsMAS([FromBody] OtherTermsMASDTO objOtherTermsMAS)
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;
            IOtherTermsMASBL objOtherTermsMASBL;
            try
            {
                // Both headers are read as strings and used for authentication and authorization
                // alike.
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                // && short-circuits, so IsAuthorized runs only after IsAuthenticated returns true.
                // Both write the same out variable, so when both succeed objException holds only
                // IsAuthorized's value. If either returns false, the block is skipped and
                // GetResult receives null content and a null error.
                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    // A non-null exception here, even one coming from the authorization check, is
                    // reported as NotAuthenticatedUser.
                    if (objException == null)
                    {
                        if (objOtherTermsMAS != null)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            // CreateCustom's result is serialized with Utility.JsonSettings().
                            Content = JsonConvert.SerializeObject(new OtherTermsMASBL().CreateCustom(objOtherTermsMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // The original exception from the checks is replaced, so its own message
                        // never reaches the caller.
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        // Thrown so that invalid-input and failed-check cases share the single
                        // error path in the catch.
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing Content keeps the response to either data or an error, never both.
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output

            return Utility.GetResult(Content, objError);
        }

        /// <summary>
        /// Same flow as the create action but with UpdateCustom, and it also uses POST at
        /// .../OtherTermsMAS/Update.
        /// </summary>
        [HttpPost, ActionName("Update")]
        public string UpdateOtherTermsMAS([FromBody] OtherTermsMASDTO objOtherTermsMAS)
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;

            IOtherTermsMASBL objOtherTermsMASBL;
            try
            {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    if (objException == null)
                    {
                        if (objOtherTermsMAS != null)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            // A failure in UpdateCustom or in serialization is caught below and
                            // returned as an error.
                            Content = JsonConvert.SerializeObject(new OtherTermsMASBL().UpdateCustom(objOtherTermsMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output
            return Utility.GetResult(Content, objError);
        }

        /// <summary>
        /// Lists all records with no parameters. The local obj starts null, and the guard below
        /// compares that initial value.
        /// </summary>
        [HttpGet, ActionName("List")]
        public string List()
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;
            OtherTermsMASDTO obj = null;
            IOtherTermsMASBL objOtherTermsMASBL;

            try
            {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    if (objException == null)
                    {
                        if (obj == null)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            // ListCustom's result is serialized with default Newtonsoft settings,
                            // unlike the other actions, which pass Utility.JsonSettings().
                            Content = Newtonsoft.Json.JsonConvert.SerializeObject(new OtherTermsMASBL().ListCustom());
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }

            }
            catch (Exception ex)
            {
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output

            return Utility.GetResult(Content, objError);
        }

        /// <summary>
        /// id comes from the query string, for example .../OtherTermsMAS/Get?id=12, and it is 0
        /// when omitted.
        /// </summary>
        [HttpGet, ActionName("Get")]
        public string GetById(int id)
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;
            OtherTermsMASDTO obj = null;
            IOtherTermsMASBL objOtherTermsMASBL;
            try
            {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    if (objException == null)
                    {
                        // Only positive ids are served. For id=0, InvalidRequest is raised, thrown
                        // below and returned as an error.
                        if (id > 0)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            // Calls GetById on the business object created just above and
                            // serializes it with the shared settings.
                            Content = JsonConvert.SerializeObject(
                                        objOtherTermsMASBL.GetById(id)
                                            , Utility.JsonSettings()
                                            );
                        }
                        else
                        {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }

            }
            catch (Exception ex)
            {
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output
            return Utility.GetResult(Content, objError);
        }

        /// <summary>
        /// Handles HTTP DELETE with Id from the query string and forwards it to DeleteCustom.
        /// </summary>
        [HttpDelete, ActionName("Delete")]
        public string Delete(int Id)
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;
            IOtherTermsMASBL objOtherTermsMASBL;

            try
            {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    if (objException == null)
                    {
                        // There is no else branch. A non-positive Id leaves both content and error
                        // null rather than raising InvalidRequest.
                        if (Id > 0)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            Content = JsonConvert.SerializeObject(new OtherTermsMASBL().DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output
            return Utility.GetResult(Content, objError);
        }

        /// <summary>
        /// Handles HTTP PUT at .../OtherTermsMAS/Active to set a record's status. An omitted Status
        /// binds to false.
        /// </summary>
        [HttpPut, ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string result = UserInfoConstants.Failure;

            string Content = null;
            string headerToken = string.Empty;
            string strSessionId = string.Empty;
            Exception objException = null;

            ErrorInfo objError = null;
            IOtherTermsMASBL objOtherTermsMASBL;

            try
            {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionId = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(headerToken, strSessionId, out objException) == true &&
                        Utility.IsAuthorized(headerToken, strSessionId, out objException) == true)
                {
                    if (objException == null)
                    {
                        // As in Delete, Id <= 0 yields neither content nor an error.
                        if (Id > 0)
                        {
                            objOtherTermsMASBL = new OtherTermsMASBL();
                            // Active receives Id and Status, and its result is serialized with
                            // Utility.JsonSettings().
                            Content = JsonConvert.SerializeObject(new OtherTermsMASBL().Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (objException != null)
                    {
                        throw objException;
                    }
                }
            }
            catch (Exception ex)
            {
                // The ErrorInfo built here is the only error information returned. The exception
                // itself is not rethrown.
                Content = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // Send Output
            return Utility.GetResult(Content, objError);
        }

    }
}

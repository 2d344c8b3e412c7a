/*
 * Handles BoxMAS records over HTTP through create, update, list, get-by-id, delete and
 * active-status actions. Each action reads the X-Auth-Token and SessionID headers, requires
 * Utility.IsAuthenticated and Utility.IsAuthorized to succeed, checks its input, then calls a
 * BoxMASBL method and serializes the result to JSON. Create, update, list and delete call the
 * business layer's Custom variants, while the get and status actions call GetById and Active
 * directly. Errors thrown in that sequence become an ErrorInfo through
 * Utility.GetErrorFromException and are returned through Utility.GetResult. This controller writes
 * nothing to a log.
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
    /// Routes resolve to PlatformCoreServices/Inventory/BoxMAS/ followed by the ActionName, for
    /// example PlatformCoreServices/Inventory/BoxMAS/Active for the status action.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class BoxMASController : Controller
    {
        /// API to Save BoxMAS Details
        /// <param name="objBoxMAS">INPUT -> objBoxMAS</param>
        /// <returns>true/false</returns>
        [HttpPost]
        [ActionName("Create")]
        public string CreateBoxMAS([FromBody] BoxMASDTO objBoxMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IBoxMASBL objBoxMASBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                // Both header values are read as strings and passed unchanged to the
                // authentication and authorization checks.
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    // When both checks pass, a non-null innerEx (as last written by IsAuthorized)
                    // is replaced with NotAuthenticatedUser. When either check returns false, the
                    // block is skipped entirely and the response is GetResult(null, null).
                    if (innerEx == null)
                    {
                        if (objBoxMAS != null)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // CreateCustom is called on a newly constructed BoxMASBL, and its
                            // return value is serialized with Utility.JsonSettings().
                            strJsonResult = JsonConvert.SerializeObject(
                                new BoxMASBL().CreateCustom(objBoxMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            // A null DTO, such as one from an empty request body, is turned into
                            // InvalidRequest.
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Throwing sends input and authentication failures through the catch below, so
                    // they share the ErrorInfo format.
                    if (innerEx != null) throw innerEx;
                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                // The exception is converted to an ErrorInfo and not rethrown, so the action still
                // returns normally with the error inside its result string.
                objError = Utility.GetErrorFromException(ex);
            }

            // GetResult packages either the serialized CreateCustom result or the error object.
            return Utility.GetResult(strJsonResult, objError);
        }


        /// API to Update BoxMAS Details
        /// <param name="objBoxMAS">INPUT -> objBoxMAS</param>
        /// <returns>true/false</returns>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateBoxMAS([FromBody] BoxMASDTO objBoxMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IBoxMASBL objBoxMASBL = null;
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
                        if (objBoxMAS != null)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // UpdateCustom receives the whole DTO, and its return value becomes
                            // the JSON payload.
                            strJsonResult = JsonConvert.SerializeObject(
                                new BoxMASBL().UpdateCustom(objBoxMAS), Utility.JsonSettings());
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
            }

            return Utility.GetResult(strJsonResult, objError);
        }


        /// API to List BoxMAS Details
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
            BoxMASDTO objBoxMAS = null;
            IBoxMASBL objBoxMASBL = null;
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
                        if (objBoxMAS == null)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // ListCustom's output is serialized with Json.NET defaults rather than
                            // Utility.JsonSettings(), so its formatting can differ from the other
                            // BoxMAS responses.
                            strJsonResult = JsonConvert.SerializeObject(new BoxMASBL().ListCustom());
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
            }

            return Utility.GetResult(strJsonResult, objError);
        }




        /// <summary>
        /// The id is bound from the query string, for example Get?id=7. When it is omitted, it
        /// becomes 0.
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
            BoxMASDTO objBoxMAS = null;
            IBoxMASBL objBoxMASBL = null;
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
                        // Ids of 0 or less are rejected with InvalidRequest before any business
                        // call. With id=7 the check passes and GetById(7) runs.
                        if (id > 0)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // This action calls GetById rather than a Custom variant, and
                            // serializes its result with the shared JSON settings.
                            strJsonResult = JsonConvert.SerializeObject(
                                objBoxMASBL.GetById(id), Utility.JsonSettings());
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
            }

            return Utility.GetResult(strJsonResult, objError);
        }


        /// API to Delete BoxMAS Details 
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
            IBoxMASBL objBoxMASBL = null;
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
                        // With an Id of 0 or less nothing happens: innerEx stays null, no
                        // exception is thrown, and GetResult(null, null) is returned. GetById
                        // instead reports InvalidRequest for the same input.
                        if (Id > 0)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // DeleteCustom is given the Id, and its return value is serialized as
                            // the payload.
                            strJsonResult = JsonConvert.SerializeObject(
                                new BoxMASBL().DeleteCustom(Id), Utility.JsonSettings());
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
            }

            return Utility.GetResult(strJsonResult, objError);
        }

        /// API to set the active status of BoxMAS Details 
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            // Id and Status come from the query string, for example Active?Id=5&Status=false. A
            // missing Status binds to false and a missing Id binds to 0.
            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            IBoxMASBL objBoxMASBL = null;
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
                        // As in Delete, a non-positive Id skips the business call without an error
                        // and yields GetResult(null, null).
                        if (Id > 0)
                        {
                            objBoxMASBL = new BoxMASBL();
                            // Active receives the id and the requested flag unchanged, and its
                            // return value is serialized with the shared settings.
                            strJsonResult = JsonConvert.SerializeObject(
                                new BoxMASBL().Active(Id, Status), Utility.JsonSettings());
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
                // Failures are converted into the error result here but are not logged.
                objError = Utility.GetErrorFromException(ex);
            }

            // The returned string carries either the serialized Active result or the error.
            return Utility.GetResult(strJsonResult, objError);
        }

    }
}

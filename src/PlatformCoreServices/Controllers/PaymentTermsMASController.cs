/*
 * Exposes the payment-terms records as HTTP endpoints for creating, updating, listing, fetching by
 * id, deleting and activating, each returning a string. Every action follows the same path: it
 * reads the X-Auth-Token and SessionID headers, asks Utility to authenticate and then authorize
 * them, checks its input, and creates a fresh PaymentTermsMASBL to do the work. The business
 * result is turned into JSON with Json.NET. Any exception raised along the way is caught and
 * turned into an ErrorInfo by Utility.GetErrorFromException. The action ends by handing the JSON
 * text and the error info to Utility.GetResult, which builds the returned string. No state is kept
 * between requests; each call builds its own business object.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using CoreDomain;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// ASP.NET Core replaces [controller] with the class name minus its "Controller" suffix and
    /// [action] with each ActionName, so creating a record is a POST to
    /// PlatformCoreServices/Inventory/PaymentTermsMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]

    public class PaymentTermsMASController : Controller
    {


        /// <summary>
        /// Creates a record from the JSON body. If the body is missing or cannot be bound, the
        /// parameter is null and the request is refused with InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string
            CreatePaymentTermsMAS([FromBody] PaymentTermsMASDTO objPaymentTermsMAS)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            #region "Service Authentication and Authorization
            try
            {
                // Both headers are read on every call and passed together to the Utility checks,
                // so a client must send the token and the session id as a pair.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // The checks are nested, so authorization runs only after authentication succeeds.
                // If either returns false, nothing inside runs and GetResult receives null for
                // both the result and the error.
                if (Utility.IsAuthenticated(authToken, sessionID, out objException))
                    if (Utility.IsAuthorized(authToken, sessionID, out objException))
                    {
                        // IsAuthorized writes to the same objException variable as
                        // IsAuthenticated, so only the value it leaves decides this branch. A
                        // non-null value turns into a NotAuthenticatedUser error.
                        if (objException == null)
                        {
                            #endregion

                            // A null DTO is recorded as an InvalidRequest exception instead of
                            // being thrown at once, so it leaves through the single throw below.
                            if (objPaymentTermsMAS != null)
                            {
                                IPaymentTermsMASBL objIPaymentTermsMASBL = new PaymentTermsMASBL();
                                // The business result is serialized with Utility.JsonSettings(),
                                // so its shape follows whatever settings Utility supplies for
                                // these endpoints.
                                strResult = JsonConvert.SerializeObject(objIPaymentTermsMASBL.CreateCustom(objPaymentTermsMAS), Utility.JsonSettings());

                            }
                            else
                                objException = new Exception(UserInfoConstants.InvalidRequest);

                        }
                        else
                            objException = new Exception(UserInfoConstants.NotAuthenticatedUser);

                        // Routes every recorded error (bad input or failed authorization) through
                        // the catch block below, so all of them end up as ErrorInfo in the same
                        // way.
                        if (objException != null)
                            throw objException;
                    }
            }
            catch (Exception ex)
            {
                // Clearing strResult means a failed request returns only the error info to
                // GetResult, never a partial result.
                strResult = null;
                objResult = Utility.GetErrorFromException(ex);
            }

            // On success objResult is null and strResult holds the JSON; on failure the reverse
            // holds. GetResult receives both and its string is returned as the response body.
            return Utility.GetResult(strResult, objResult);
        }


        /// <summary>
        /// Update is bound to POST, not PUT, and takes the full DTO from the body. It follows the
        /// same null check as Create.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string
         UpdatePaymentTermsMAS([FromBody] PaymentTermsMASDTO objPaymentTermsMAS)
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

                            if (objPaymentTermsMAS != null)
                            {
                                IPaymentTermsMASBL objIPaymentTermsMASBL = new PaymentTermsMASBL();
                                // UpdateCustom receives the whole DTO, so the record to change
                                // must be identified by the DTO's own contents.
                                strResult = JsonConvert.SerializeObject(objIPaymentTermsMASBL.UpdateCustom(objPaymentTermsMAS), Utility.JsonSettings());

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
        /// Lists every payment-terms record and takes no parameters. It runs the same header checks
        /// as the other actions.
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
            PaymentTermsMASDTO objPaymentTermsMAS = null;
            IPaymentTermsMASBL ObjPaymentTermMAS = null;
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

                            if (objPaymentTermsMAS == null)
                            {
                                ObjPaymentTermMAS = new PaymentTermsMASBL();
                                // Unlike the other actions, ListCustom's result is serialized with
                                // Json.NET's default settings, not with Utility.JsonSettings().
                                strResult = JsonConvert.SerializeObject(ObjPaymentTermMAS.ListCustom());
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
        /// Fetches one record by the id taken from the query string. If id is absent, it binds to
        /// 0.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strReturn = UserInfoConstants.Failure;
            string strResult = null;

            string authToken = string.Empty; string sessionID = string.Empty;
            ErrorInfo objResult = null;
            Exception objException = null;
            PaymentTermsMASDTO objPaymentTermsMAS = null;
            IPaymentTermsMASBL objIPaymentTermsMASBL = null;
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

                            // Only positive ids reach the business layer. For example, id=0 or
                            // id=-3 becomes an InvalidRequest error, while id=7 calls
                            // GetByIdCustom(7).
                            if (id > 0)
                            {
                                objIPaymentTermsMASBL = new PaymentTermsMASBL();
                                strResult = JsonConvert.SerializeObject(objIPaymentTermsMASBL.GetByIdCustom(id), Utility.JsonSettings());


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
        /// This is used to Delete PaymentTermsMAS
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

            IPaymentTermsMASBL objIPaymentTermsMASBL = null;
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

                            // When Id is 0 or negative there is no else branch, so no exception is
                            // recorded. The request then returns GetResult(null, null) without
                            // calling DeleteCustom.
                            if (Id > 0)
                            {
                                objIPaymentTermsMASBL = new PaymentTermsMASBL();
                                // DeleteCustom's return value is serialized and returned as the
                                // result, so the client sees whatever the business layer reports
                                // for the deletion.
                                strResult = JsonConvert.SerializeObject(objIPaymentTermsMASBL.DeleteCustom(Id), Utility.JsonSettings());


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
        /// This is used to active PaymentTermsMAS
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

            IPaymentTermsMASBL objIPaymentTermsMASBL = null;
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

                            // As in Delete, a non-positive Id skips the business call without
                            // raising an error. For example, Id=0 with Status=true returns
                            // GetResult(null, null).
                            if (Id > 0)
                            {
                                objIPaymentTermsMASBL = new PaymentTermsMASBL();
                                // Status is passed through unchanged, so the same PUT endpoint
                                // both sets and clears the active flag. For example,
                                // Active?Id=5&Status=false calls Active(5, false).
                                strResult = JsonConvert.SerializeObject(objIPaymentTermsMASBL.Active(Id, Status), Utility.JsonSettings());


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

    }
}

/*
 * Provides create, update, list, get and delete HTTP actions for supplier tax records. Each action
 * hands its work to a newly built SupplierTaxMASBL and returns the result serialized as JSON
 * inside the string from Utility.GetResult. Requests must carry X-Auth-Token and SessionID
 * headers, which pass through Utility.IsAuthenticated and then Utility.IsAuthorized before any
 * input is checked. Failures from validation, authentication or the business layer are all thrown
 * into one catch and reported as an ErrorInfo from Utility.GetErrorFromException.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// URLs follow this template, for example
    /// PlatformCoreServices/Inventory/SupplierTaxMAS/Get?id=3.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierTaxMASController : Controller
    {
        #region POST Methods
        /// <summary>
        /// Saves a new tax record through SupplierTaxMASBL.Create. A missing body produces
        /// InvalidRequest, and the business layer is not called.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierTaxMAS([FromBody] CoreDomain.SupplierTaxMASDTO objSupplierTaxMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierTaxMASBL objSupplierTaxMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                // Short-circuit evaluation runs IsAuthorized only after authentication succeeds.
                // If either returns false, the request ends with GetResult receiving null for both
                // success and error.
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    // The inner else handles a null body and the outer else handles an exception
                    // reported by the helpers, so only an authorized request with a body reaches
                    // Create.
                    if (exception == null)
                        if (objSupplierTaxMAS != null)
                        {
                            objSupplierTaxMASBL = new SupplierTaxMASBL();
                            success = JsonConvert.SerializeObject(objSupplierTaxMASBL.Create(objSupplierTaxMAS), Utility.JsonSettings());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Throwing moves these failures into the catch below, which formats them the
                    // same way as business-layer exceptions.
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                // Ensures GetResult sees only the error when anything has failed.
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        #endregion
        #region PUT Methods
        /// <summary>
        /// Bound to POST under the Update action name and routed to SupplierTaxMASBL.Update, with
        /// the same body check and error flow as Create.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierTaxMAS([FromBody] CoreDomain.SupplierTaxMASDTO objSupplierTaxMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierTaxMASBL objSupplierTaxMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (objSupplierTaxMAS != null)
                        {
                            objSupplierTaxMASBL = new SupplierTaxMASBL();
                            success = JsonConvert.SerializeObject(objSupplierTaxMASBL.Update(objSupplierTaxMAS), Utility.JsonSettings());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        #endregion
        #region GET Methods
        /// <summary>
        /// Returns all tax records from SupplierTaxMASBL.List. It requires no parameters, only
        /// valid credentials.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            CoreDomain.SupplierTaxMASDTO ReportBO = null;
            ISupplierTaxMASBL objSupplierTaxMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (ReportBO == null)
                        {
                            objSupplierTaxMASBL = new SupplierTaxMASBL();
                            // Serialized with Newtonsoft's defaults instead of
                            // Utility.JsonSettings(), so the output may be formatted differently
                            // from the Get response.
                            success = JsonConvert.SerializeObject(objSupplierTaxMASBL.List());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        /// <summary>
        /// The id is read from the query string, and only positive values reach GetById. With id=0
        /// or no id at all, the result is InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            CoreDomain.SupplierTaxMASDTO ReportBO = null;
            ISupplierTaxMASBL objSupplierTaxMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (id > 0)
                        {
                            objSupplierTaxMASBL = new SupplierTaxMASBL();
                            success = JsonConvert.SerializeObject(objSupplierTaxMASBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        #endregion
        #region DELETE Methods
        /// <summary>
        /// Deletes through SupplierTaxMASBL.Delete. An Id of 0 or less skips the call and sets no
        /// exception, so GetResult receives null for both success and error.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierTaxMASBL objSupplierTaxMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                    {
                        if (Id > 0)
                        {
                            objSupplierTaxMASBL = new SupplierTaxMASBL();
                            // The business layer's return value is what the caller sees as the
                            // delete outcome.
                            success = JsonConvert.SerializeObject(objSupplierTaxMASBL.Delete(Id), Utility.JsonSettings());
                        }
                    }
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            // The single exit point; every branch above reports its outcome only through success
            // or error.
            return Utility.GetResult(success, error);
        }
        #endregion
    }
}

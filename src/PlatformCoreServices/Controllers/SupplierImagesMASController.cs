/*
 * Exposes HTTP actions that create, update, list, fetch and delete supplier image records by
 * passing them to SupplierImagesMASBL and returning its output as JSON text. Every action runs the
 * same sequence: read the X-Auth-Token and SessionID headers, call Utility.IsAuthenticated and
 * then Utility.IsAuthorized, validate the input, call a newly built business object, and serialize
 * what it returns. Any exception raised on the way, including those the action throws itself, is
 * caught and turned into an ErrorInfo by Utility.GetErrorFromException. The returned string always
 * comes from Utility.GetResult, given either a success payload or an error. Actions share no
 * state; each request builds its own business object.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Each action's URL is this template filled with the controller name and the ActionName value,
    /// so the method below answers at PlatformCoreServices/Inventory/SupplierImagesMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierImagesMASController : Controller
    {
        #region POST Methods
        /// <summary>
        /// Serializes whatever SupplierImagesMASBL.Create returns, using Utility.JsonSettings(). A
        /// request with no body leaves objSupplierImagesMAS null, and the caller gets an
        /// InvalidRequest error without the business layer being called.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierImagesMAS([FromBody] CoreDomain.SupplierImagesMASDTO objSupplierImagesMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            // success and error are the only inputs to GetResult, and at most one of them is
            // non-null when the method returns.
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
            try
            {
                // Both header values are read before any check and passed unchanged to the
                // authentication and authorization helpers.
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                // Because of &&, IsAuthorized runs only after IsAuthenticated returns true, and
                // its out parameter overwrites the exception from the first call. If either helper
                // returns false, the block is skipped, nothing is thrown, and GetResult receives
                // null for both success and error.
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    // The first else below pairs with the null-body check and the second with this
                    // exception check. A helper that returned true but still reported an exception
                    // therefore yields a NotAuthenticatedUser error instead of a business call.
                    if (exception == null)
                        if (objSupplierImagesMAS != null)
                        {
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            success = JsonConvert.SerializeObject(objSupplierImagesMASBL.Create(objSupplierImagesMAS), Utility.JsonSettings());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Throwing here sends validation and authentication failures through the same
                    // catch as business-layer failures, so every error reaches the caller in the
                    // form GetErrorFromException builds.
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                // Clearing success means GetResult gets only the error on this path.
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        #endregion
        #region PUT Methods
        /// <summary>
        /// Bound to POST under the Update action name. The flow matches Create, except that the
        /// record goes to SupplierImagesMASBL.Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierImagesMAS([FromBody] CoreDomain.SupplierImagesMASDTO objSupplierImagesMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (objSupplierImagesMAS != null)
                        {
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            success = JsonConvert.SerializeObject(objSupplierImagesMASBL.Update(objSupplierImagesMAS), Utility.JsonSettings());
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
        /// Takes no input and returns every record that SupplierImagesMASBL.List yields.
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
            CoreDomain.SupplierImagesMASDTO ReportBO = null;
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (ReportBO == null)
                        {
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            // Unlike the other actions here, the list is serialized with
                            // Newtonsoft's default settings rather than Utility.JsonSettings(), so
                            // its JSON formatting may differ from the Get response.
                            success = JsonConvert.SerializeObject(objSupplierImagesMASBL.List());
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
        /// The route template has no id segment, so id comes from the query string. A missing value
        /// binds as 0, fails the id &gt; 0 test below and returns an InvalidRequest error.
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
            CoreDomain.SupplierImagesMASDTO ReportBO = null;
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (id > 0)
                        {
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            // A positive id goes to the business layer as given. A lookup that
                            // finds nothing is reported however GetById reports it, not by this
                            // action.
                            success = JsonConvert.SerializeObject(objSupplierImagesMASBL.GetById(id), Utility.JsonSettings());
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
        /// Lists the image records of one supplier through
        /// ListSupplierImagesMASBySupplierMASIdCustom. With SupplierId=7 the call is made; with
        /// SupplierId=0, or with the parameter missing, the request stops at InvalidRequest and
        /// never reaches the business layer.
        /// </summary>
        [HttpGet]
        [ActionName("ListSupplierImagesMASBySupplierMASId")]
        public string ListSupplierImagesMASBySupplierMASId(int SupplierId)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            CoreDomain.SupplierImagesMASDTO ReportBO = null;
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (SupplierId > 0)
                        {
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            success = JsonConvert.SerializeObject(new SupplierImagesMASBL().ListSupplierImagesMASBySupplierMASIdCustom(SupplierId), Utility.JsonSettings());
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
        /// Delete has no InvalidRequest branch. For an Id of 0 or less nothing is called and no
        /// exception is set, so GetResult receives null for both values.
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
            ISupplierImagesMASBL objSupplierImagesMASBL = null;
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
                            objSupplierImagesMASBL = new SupplierImagesMASBL();
                            // The business layer's own return value becomes the success payload,
                            // so the caller sees what Delete reported rather than a fixed success
                            // string.
                            success = JsonConvert.SerializeObject(objSupplierImagesMASBL.Delete(Id), Utility.JsonSettings());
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
            // This is the only return, so every outcome, including rejected credentials, is
            // expressed through the success and error pair.
            return Utility.GetResult(success, error);
        }
        #endregion
    }
}

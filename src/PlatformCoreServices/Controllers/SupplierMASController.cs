/*
 * Handles HTTP requests for supplier records, forwarding each one to a SupplierMASBL method and
 * returning its serialized result as a string. Besides create, update, list, get and delete, it
 * can set a supplier's active status and list the suppliers linked to a store. Most actions call
 * the Custom variants of the business methods. Each action reads the X-Auth-Token and SessionID
 * headers and checks them with Utility.IsAuthenticated, then Utility.IsAuthorized. It then
 * validates its input and sends any failure through one catch into Utility.GetErrorFromException,
 * after which Utility.GetResult builds the response.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Actions resolve to this template plus the ActionName. For example,
    /// PlatformCoreServices/Inventory/SupplierMAS/GetSuppliersByStoreId?StoreId=5 reaches the store
    /// lookup at the end of the class.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SupplierMASController : Controller
    {
        #region POST Methods
        /// <summary>
        /// Creates through SupplierMASBL.CreateCustom. A missing body gives InvalidRequest, and
        /// nothing is created.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateSupplierMAS([FromBody] CoreDomain.SupplierMASDTO objSupplierMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierMASBL objSupplierMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized is consulted only when IsAuthenticated passes. A false from either
                // skips straight to GetResult with nothing set, so the caller gets neither a
                // payload nor an error.
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    // The nested if/else chain sends a null body to InvalidRequest and a reported
                    // helper exception to NotAuthenticatedUser; only the remaining case calls the
                    // business layer.
                    if (exception == null)
                        if (objSupplierMAS != null)
                        {
                            objSupplierMASBL = new SupplierMASBL();
                            // The record is passed as bound from the request body, with no field
                            // checks in this action; any validation happens in CreateCustom.
                            success = JsonConvert.SerializeObject(new SupplierMASBL().CreateCustom(objSupplierMAS), Utility.JsonSettings());
                        }
                        else
                            exception = new Exception(UserInfoConstants.InvalidRequest);
                    else
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    // Throwing inside the try makes the catch the single place where failures
                    // become an ErrorInfo.
                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                // Discards any payload so the response carries only the error.
                success = null;
                error = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(success, error);
        }
        #endregion
        #region PUT Methods
        /// <summary>
        /// Bound to POST under the Update action name and routed to SupplierMASBL.UpdateCustom.
        /// Input and failure handling are the same as in Create.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateSupplierMAS([FromBody] CoreDomain.SupplierMASDTO objSupplierMAS)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierMASBL objSupplierMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (objSupplierMAS != null)
                        {
                            objSupplierMASBL = new SupplierMASBL();
                            success = JsonConvert.SerializeObject(new SupplierMASBL().UpdateCustom(objSupplierMAS), Utility.JsonSettings());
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
        /// Returns ListCustom's output serialized with Newtonsoft's default settings, not
        /// Utility.JsonSettings(), so its formatting can differ from that of the other actions.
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
            CoreDomain.SupplierMASDTO ReportBO = null;
            ISupplierMASBL objSupplierMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (ReportBO == null)
                        {
                            objSupplierMASBL = new SupplierMASBL();
                            success = JsonConvert.SerializeObject(new SupplierMASBL().ListCustom());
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
        /// Looks up one supplier through GetByIdCustom. An id such as 0 or -3 is rejected with
        /// InvalidRequest before any business object is built.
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
            CoreDomain.SupplierMASDTO ReportBO = null;
            ISupplierMASBL objSupplierMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (id > 0)
                        {
                            objSupplierMASBL = new SupplierMASBL();
                            success = JsonConvert.SerializeObject(new SupplierMASBL().GetByIdCustom(id), Utility.JsonSettings());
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
        /// Removes a supplier through DeleteCustom. An Id of 0 or less matches neither branch, so
        /// the action returns GetResult with null success and null error instead of reporting
        /// InvalidRequest.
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
            ISupplierMASBL objSupplierMASBL = null;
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
                            objSupplierMASBL = new SupplierMASBL();
                            success = JsonConvert.SerializeObject((new SupplierMASBL()).DeleteCustom(Id), Utility.JsonSettings());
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
            return Utility.GetResult(success, error);
        }
        #endregion
        #region PUT Methods
        /// <summary>
        /// Bound to PUT. Takes Id and Status from the query string and passes both to
        /// SupplierMASBL.Active; a missing Status binds as false. As with Delete, an Id of 0 or
        /// less skips the call without producing an error.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            ISupplierMASBL objSupplierMASBL = null;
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
                            objSupplierMASBL = new SupplierMASBL();
                            // Serializes the value Active returns, so the caller receives the
                            // business layer's result for the status change.
                            success = JsonConvert.SerializeObject(new SupplierMASBL().Active(Id, Status), Utility.JsonSettings());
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
            return Utility.GetResult(success, error);
        }
        #endregion
        #region GET Methods
        /// <summary>
        /// Lists suppliers for a store. StoreId must be positive: StoreId=12 reaches
        /// SupplierMASBL.GetSuppliersByStoreId, while StoreId=0 or a missing parameter returns
        /// InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("GetSuppliersByStoreId")]
        public string GetSuppliersByStoreId(int StoreId)
        {
            string resultStr = UserInfoConstants.Failure;
            string success = null;
            ErrorInfo error = null;
            Exception exception = null;
            string strAuthToken = string.Empty;
            string strUserSessionCode = string.Empty;
            CoreDomain.SupplierMASDTO ReportBO = null;
            ISupplierMASBL objSupplierMASBL = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strUserSessionCode = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthToken, strUserSessionCode, out exception) && Utility.IsAuthorized(strAuthToken, strUserSessionCode, out exception))
                {
                    if (exception == null)
                        if (StoreId > 0)
                        {
                            objSupplierMASBL = new SupplierMASBL();
                            success = JsonConvert.SerializeObject(new SupplierMASBL().GetSuppliersByStoreId(StoreId), Utility.JsonSettings());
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
            // Reached on every path; the success or error pair set above determines what the
            // caller receives.
            return Utility.GetResult(success, error);
        }
        #endregion
    }
}

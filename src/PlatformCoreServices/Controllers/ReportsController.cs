/*
 * Serves report metadata over GET: one action lists the available reports and another lists the
 * fields for a given parameter id. Both actions require only Utilities.IsAuthenticated, where
 * Utilities aliases PlatformCoreServices.Utility. Each creates a new ReportsBL per request and
 * returns the JSON result wrapped by GetResult, and failures are turned into ErrorInfo in the
 * catch block.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using CoreDomain;
using Utilities = PlatformCoreServices.Utility;
namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Reached as GET PlatformCoreServices/Inventory/Reports/GetReportList or GET
    /// PlatformCoreServices/Inventory/Reports/GetFieldsList.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ReportsController : Controller
    {

        #region Reports GRN Register Report

        /// <summary>
        /// Returns the business layer's report list, serialized with Newtonsoft defaults because no
        /// JsonSettings are passed.
        /// </summary>
        [HttpGet]
        [ActionName("GetReportList")]
        public string GetReportList()
        {

            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            ReportsDTO objReportsDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Only authentication is checked here. This controller never calls IsAuthorized,
                // so exp reflects the IsAuthenticated result alone.
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objReportsDTO == null)
                        {
                            PlatformBusiness.Business.IReportsBL objReportsBL = new PlatformBusiness.Business.ReportsBL();
                            output = JsonConvert.SerializeObject(objReportsBL.GetReportList());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Invalid-input and failed-login cases are both thrown from this one point so
                    // that they share the catch below.
                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }

        /// <summary>
        /// ParamID comes from the route or query string and is forwarded to GetFieldsList without a
        /// range check. A missing value binds to 0 and is still passed on.
        /// </summary>
        [HttpGet]
        [ActionName("GetFieldsList")]
        public string GetFieldsList(int ParamID)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            ReportsFieldDTO objConfigreportparameterDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objConfigreportparameterDTO == null)
                        {
                            PlatformBusiness.Business.IReportsBL objConfigreportparameterBL = new PlatformBusiness.Business.ReportsBL();
                            output = JsonConvert.SerializeObject(objConfigreportparameterBL.GetFieldsList(ParamID));
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                // Any exception from the check, the business call or serialization ends here and
                // becomes the ErrorInfo given to GetResult.
                output = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }
        #endregion
    }
}

/*
 * Exposes approval-history operations as HTTP actions that check the caller's X-Auth-Token and
 * SessionID headers through Utility, call a new ApprovalHistoryBL for the work, and serialize its
 * return value to JSON. Exceptions raised inside each action's try block become an ErrorInfo
 * through Utility.GetErrorFromException. Each action returns the string built by
 * Utility.GetResult, which wraps either the payload or the error in one envelope. The two POST
 * actions also call IsAuthorized and read an ApprovalHistoryDTO from the body, while the two GET
 * actions check authentication only and take their arguments from the query string. No state is
 * shared between actions.
 */
using System;
using PlatformBusiness.Business;
using Microsoft.AspNetCore.Mvc;
using CoreDomain;
using PlatformBaseLibrary;
using Newtonsoft.Json;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Each action's URL ends with its ActionName, for example
    /// PlatformCoreServices/Inventory/ApprovalHistory/POReject.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]

    public class ApprovalHistoryController : Controller
    {
        /// <summary>
        /// Applies an approval-history update from the posted DTO once the header checks pass,
        /// returning the business layer's result as the envelope's result field.
        /// </summary>
        [ActionName("UpdateApprovalHistory")]
        [HttpPost]
        public string UpdateApprovalHistory([FromBody] ApprovalHistoryDTO objApprovalHistory)
        {
            string strResult = UserInfoConstants.Failure;
            string resultedData = null;
            ErrorInfo errorInfo = null;
            Exception exception = null;


            string strAuthToken = string.Empty;
            string strSession = string.Empty;
            IApprovalHistoryBL _ApprovalHistoryBl = null;
            try
            {
                // Both credentials come from headers, and IsAuthenticated only compares them when
                // both are non-empty.
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"].ToString());
                strSession = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthToken, strSession, out exception) == true)
                {
                    if (Utility.IsAuthorized(strAuthToken, strSession, out exception) == true)
                    {
                        // An exception reported through the out parameter of either check is
                        // replaced by a NotAuthenticatedUser error instead of the original
                        // message.
                        if (exception == null)
                        {
                            if (objApprovalHistory != null)
                            {
                                _ApprovalHistoryBl = new ApprovalHistoryBL();

                                // The business result is serialized with JsonSettings, so dates
                                // appear as day-month-year and the text is indented. GetResult
                                // later inserts this text into the envelope unchanged.
                                resultedData = JsonConvert.SerializeObject(new
                                    ApprovalHistoryBL().UpdateApprovalHistory(objApprovalHistory), Utility.JsonSettings());
                            }
                            else
                            {
                                // A null DTO, which is what model binding gives for an empty or
                                // unparseable body, becomes an InvalidRequest error instead of
                                // reaching the business layer.
                                exception = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        // Throwing here sends validation failures through the same catch as
                        // business-layer failures, so both produce the same error envelope.
                        if (exception != null)
                            throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the payload makes GetResult take its error branch and emit an empty
                // result object next to the error fields.
                resultedData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(resultedData, errorInfo);

        }

        /// <summary>
        /// Same flow as UpdateApprovalHistory, but it calls the business layer's POReject to record
        /// a rejection for the posted DTO.
        /// </summary>
        [ActionName("POReject")]
        [HttpPost]
        public string POReject([FromBody] ApprovalHistoryDTO objApprovalHistory)
        {
            string strResult = UserInfoConstants.Failure;
            string resultedData = null;
            ErrorInfo errorInfo = null;
            Exception exception = null;


            string strAuthToken = string.Empty;
            string strSession = string.Empty;
            IApprovalHistoryBL _ApprovalHistoryBl = null;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"].ToString());
                strSession = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthToken, strSession, out exception) == true)
                {
                    if (Utility.IsAuthorized(strAuthToken, strSession, out exception) == true)
                    {
                        if (exception == null)
                        {
                            if (objApprovalHistory != null)
                            {
                                _ApprovalHistoryBl = new ApprovalHistoryBL();

                                // Serialized with the same day-month-year settings as the update
                                // action, so clients see identical date formats from both POST
                                // actions.
                                resultedData = JsonConvert.SerializeObject(new
                                    ApprovalHistoryBL().POReject(objApprovalHistory), Utility.JsonSettings());
                            }
                            else
                            {
                                exception = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (exception != null)
                            throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                resultedData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(resultedData, errorInfo);
        }

        /// <summary>
        /// Returns the approval list for a purchase order within an organization. Id and
        /// OrganizationId come from the query string, and a missing value binds as 0.
        /// </summary>
        [HttpGet]
        [ActionName("GetPOApprovalList")]
        public string GetPOApprovalList(int Id, int OrganizationId)
        {
            string strResult = UserInfoConstants.Failure;
            string resultedData = null;
            ErrorInfo errorInfo = null;
            Exception exception = null;

            string strAuthToken = string.Empty;
            string strSession = string.Empty;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"].ToString());
                strSession = Convert.ToString(Request.Headers["SessionID"]);

                // Only authentication is checked here, while the POST actions also call
                // IsAuthorized.
                if (Utilities.IsAuthenticated(strAuthToken, strSession, out exception) == true)
                {
                    if (exception == null)
                    {
                        // No settings are passed, so Json.NET defaults apply: compact output and
                        // ISO-style dates instead of the day-month-year format used by the other
                        // actions.
                        resultedData = JsonConvert.SerializeObject(new
                           ApprovalHistoryBL().GetPOApprovalList(Id, OrganizationId));
                    }
                    else
                    {
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                resultedData = null;
                errorInfo = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(resultedData, errorInfo);
        }

        /// <summary>
        /// Sets the approval status of a purchase order from query values; status binds from values
        /// such as true or false.
        /// </summary>
        [HttpGet]
        [ActionName("POApprovalStatus")]
        public string POApprovalStatus(int Id,bool status)
        {
            string strResult = UserInfoConstants.Failure;
            string resultedData = null;
            ErrorInfo errorInfo = null;
            Exception exception = null;

            string strAuthToken = string.Empty;
            string strSession = string.Empty;
            try
            {
                strAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"].ToString());
                strSession = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(strAuthToken, strSession, out exception) == true)
                {
                    if (exception == null)
                    {
                        // The business layer's answer is serialized with the day-month-year
                        // settings and wrapped by GetResult like the other actions.
                        resultedData = JsonConvert.SerializeObject(new
                           ApprovalHistoryBL().POApprovalStatus(Id, status), Utilities.JsonSettings());
                    }
                    else
                    {
                        exception = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exception != null)
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                resultedData = null;
                errorInfo = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(resultedData, errorInfo);
        }


    }
}

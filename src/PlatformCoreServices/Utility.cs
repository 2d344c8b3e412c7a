/*
 * Provides the shared helpers that the service controllers use: header-based authentication and
 * authorization checks, a JSON response envelope with error details, Json.NET and DataContract
 * serializer settings, and storage of session credentials. It also holds outbound calls that send
 * approval create, update, reject and status requests to the service at the
 * AppSettings:AuthorizeURL address through WebClient. Controllers first call IsAuthenticated and
 * IsAuthorized, then convert any caught exception with GetErrorFromException, and finally pass
 * payload and error to GetResult. SetSession and GetSession must use the same key names to
 * round-trip credentials.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;

using PlatformBase;
using PlatformBaseLibrary;
using CoreDomain;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;


using Microsoft.Extensions.Configuration;

namespace PlatformCoreServices
{
	class Utility
    {

        /// <summary>
        /// Compares the token and session against fixed values only when both are non-empty. The
        /// result starts as true and each branch leaves it true, and any exception thrown during
        /// the comparison is returned through pException.
        /// </summary>
        public static bool IsAuthenticated(string authToken, string sessionID, out Exception pException)
        {
            bool bIsAuthenticated = true;
            pException = null;

            try
            {
                if (string.IsNullOrEmpty(authToken) == false && string.IsNullOrEmpty(sessionID) == false)
                {
                    string tokenKey = "<AUTH_TOKEN_KEY>";

                    if(authToken.Equals(tokenKey))
                    {
                        int bResult = 1;

                        if (bResult > 0 && sessionID.Equals("123423434345345"))
                        {
                            bIsAuthenticated = true;
                        }

                        
                    }
                }
            }
            catch (Exception ex)
            {
                pException = ex;
            }

            return bIsAuthenticated;
        }



        /// <summary>
        /// Sets pException to null and returns true for every input; the parameters are not read.
        /// </summary>
        public static bool IsAuthorized(string authToken, string sessionID, out Exception pException)
        {
            bool bIsAuthorized = false;
            pException = null;

            bIsAuthorized = true;

            return bIsAuthorized;
        }


        /// <summary>
        /// Builds the response envelope by string concatenation, so Result must already be valid
        /// JSON text. For example, Result "[1]" gives {"result" :[1],"ErrorInfo":{
        /// "ErrorCode":null,...}}.
        /// </summary>
        public static string GetResult(string Result, ErrorInfo errorInfo)
        {
            string strResult = string.Empty;

            // An empty or null payload is treated as failure: the result becomes {} and the four
            // ErrorInfo fields are JSON-encoded so that quotes in messages stay valid.
            if (string.IsNullOrEmpty(Result))
            {
                Result = JsonConvert.SerializeObject(new object());

                strResult = "{\"result\" :" + Result + ",\"ErrorInfo\":{ \"ErrorCode\":" + JsonConvert.SerializeObject(errorInfo.Code) + ",\"ErrorMessage\": " + JsonConvert.SerializeObject(errorInfo.Message) + ", \"ErrorType\": " + JsonConvert.SerializeObject(errorInfo.ErrorType) + ", \"InnerException\": " + JsonConvert.SerializeObject(errorInfo.InnerException) + " }}";
            }
            else
            {
                // The success branch writes ErrorCode, ErrorMessage and ErrorType as null and has
                // no InnerException field, unlike the error branch.
                strResult = "{\"result\" :" + Result + ",\"ErrorInfo\":{ \"ErrorCode\":null,\"ErrorMessage\" : null, \"ErrorType\": null }}";
            }

            return strResult;
        }

        /// <summary>
        /// Maps an exception onto an ErrorInfo for GetResult. A null exception gives a null
        /// ErrorInfo.
        /// </summary>
        public static ErrorInfo GetErrorFromException(Exception ex)
        {
            ErrorInfo errorInfo = null;

            if (ex != null)
            {
                errorInfo = new ErrorInfo();

                // The code is the Win32 native code found by GetErrorCode, or "0" when there is
                // none.
                errorInfo.Code = Convert.ToString(GetErrorCode(ex));
                errorInfo.Message = ex.Message;
                errorInfo.ErrorType = ex.GetType().Name; // Data Exception Error Type. like Win32/SQL/...
                // Only the inner exception's message is kept, and an empty string is used when
                // there is no inner exception.
                errorInfo.InnerException = ex.InnerException != null ? ex.InnerException.Message : "";
            }

            return errorInfo;
        }

        /// <summary>
        /// Looks one level deep for a Win32Exception. For example, an exception wrapping a
        /// Win32Exception whose NativeErrorCode is 5 yields 5, and anything else yields 0.
        /// </summary>
        public static int GetErrorCode(Exception e)
        {
            int nErrorCode = 0;

            Win32Exception ex = e as Win32Exception;

            //In case the exception is from another layer
            if (ex == null)
                ex = e.InnerException as Win32Exception;

            if (ex != null)
                nErrorCode = ex.NativeErrorCode;

            return nErrorCode;
        }


        /// <summary>
        /// Date-only format in day-month-year order, with indented output. The POST actions use
        /// these settings when they serialize business results.
        /// </summary>
        public static JsonSerializerSettings JsonSettings()
        {
            JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                DateFormatString = "dd-MM-yyyy",
                Formatting = Formatting.Indented

            };

            return Settings;
        }

        /// <summary>
        /// Full timestamp in year-month-day order with 24-hour time.
        /// </summary>
        public static JsonSerializerSettings JsonSettingsWithTime()
        {
            JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                DateFormatString = "yyyy-MM-dd HH:mm:ss",
                Formatting = Formatting.Indented

            };

            return Settings;
        }

        /// <summary>
        /// Time-of-day only, 24-hour.
        /// </summary>
        public static JsonSerializerSettings JsonSettingWithTime()
        {
            JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                DateFormatString = "HH:mm:ss",
                Formatting = Formatting.Indented

            };

            return Settings;
        }

        /// <summary>
        /// Gives DataContractJsonSerializer the same timestamp pattern as JsonSettingsWithTime.
        /// </summary>
        public static DataContractJsonSerializerSettings DataContractSettings()
        {
            DataContractJsonSerializerSettings Settings = new DataContractJsonSerializerSettings
            {
                DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd HH:mm:ss")

            };

            return Settings;
        }


        /// getting the session informations from the request header
        public static bool GetSessionHeaderInfo(Microsoft.AspNetCore.Http.HttpRequest request, out SessionInfo outValue)
        {
            outValue = null;
            // Only the auth token decides success. SessionId is copied even when that header is
            // empty.
            if (string.IsNullOrEmpty(Convert.ToString(request.Headers["X-Auth-Token"])) == false)
            {
                outValue = new SessionInfo
                {
                    AuthToken = Convert.ToString(request.Headers["X-Auth-Token"]),
                    SessionId = Convert.ToString(request.Headers["SessionID"])
                };
            }

            if (outValue == null)
                return false;

            return true;
        }


        /// <summary>
        /// The key names here must match the ones GetSession reads.
        /// </summary>
        public static void SetSession(Microsoft.AspNetCore.Http.ISession session, SessionInfo objSessionInfo)
        {
            Microsoft.AspNetCore.Http.SessionExtensions.SetString(session, "SessionID", objSessionInfo.SessionId);
            Microsoft.AspNetCore.Http.SessionExtensions.SetString(session, "AuthToken", objSessionInfo.AuthToken);
        }

        public static SessionInfo GetSession(Microsoft.AspNetCore.Http.ISession session)
        {
            SessionInfo outValue = null;

            var authToken = Microsoft.AspNetCore.Http.SessionExtensions.GetString(session, "AuthToken");

            // A session with no stored AuthToken returns null even if a SessionID is stored.
            if (string.IsNullOrEmpty(authToken) == false)
            {

                outValue = new SessionInfo
                {
                    AuthToken = Microsoft.AspNetCore.Http.SessionExtensions.GetString(session, "AuthToken"),
                    SessionId = Microsoft.AspNetCore.Http.SessionExtensions.GetString(session, "SessionID"),

                };
            }

            return outValue;
        }


        /// <summary>
        /// Posts an approval-history record to the Create endpoint of the service at
        /// AppSettings:AuthorizeURL. TransactionDate is the server's current local date as
        /// year-month-day. The response body and status code are not read, and the method returns
        /// an empty string.
        /// </summary>
        public static string ApprovalInsert(int EntityTransactionId,
            decimal? ApprovedAmount,
            int EntityOperationId, long CreatedBy)
        {

            string baseURL = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
            WebClient<String> oWebClient = new WebClient<string>();
            object oBody = null;
            int statusCode = 0;
            string responseHeader = "", responseBody = "";
            string requestURL = "ApprovalHistory/Create";
            dynamic Service = new
            {
                EntityTransactionId,
                ApprovedAmount,
                TransactionDate=DateTime.Now.ToString("yyyy-MM-dd"),
                CreatedBy,
                EntityOperationId
            };

            oWebClient.Create(baseURL, requestURL, Service, out oBody, out statusCode, out responseHeader);

            return "";
        }

        /// <summary>
        /// Posts an approval update to the Update endpoint. ApprovedAt in the request body is the
        /// current local time formatted year-month-day hours:minutes:seconds.
        /// </summary>
        public static object ApprovalUpdate(int ID, int? EntityOperationId, int? EntityTransactionId, int? ApproverID,
            int? IsApproved, string Remarks, int? DepRoleID, string ApprovedAt)
        {
            string baseURL = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
            WebClient<String> oWebClient = new WebClient<string>();
            object oBody = null;
            int statusCode = 0;
            string responseHeader = "", responseBody = "";
            string requestURL = "ApprovalHistory/Update";

            dynamic Service = new
            {
                ID,
                ApproverID,
                IsApproved,
                EntityTransactionId,
                ApprovedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                EntityOperationId,
                Remarks,
                DepRoleID
            };

            oWebClient.Create(baseURL, requestURL, Service, out oBody, out statusCode, out responseHeader);

            // The response body is cast to string and parsed as a JSON object. The value of its
            // result property is returned, or null when that property is absent.
            JObject jObject = JObject.Parse((string)oBody);

            return jObject["result"];
        }

        /// <summary>
        /// Same request shape and response handling as ApprovalUpdate, sent to the ApprovalReject
        /// endpoint.
        /// </summary>
        public static object ApprovalReject(int ID, int? EntityOperationId, int? EntityTransactionId, int? ApproverID,
            int? IsApproved, string Remarks, int? DepRoleID, string ApprovedAt)
        {
            string baseURL = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
            WebClient<String> oWebClient = new WebClient<string>();
            object oBody = null;
            int statusCode = 0;
            string responseHeader = "", responseBody = "";
            string requestURL = "ApprovalHistory/ApprovalReject";

            dynamic Service = new
            {
                ID,
                ApproverID,
                IsApproved,
                EntityTransactionId,
                ApprovedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                EntityOperationId,
                Remarks,
                DepRoleID
            };

            oWebClient.Create(baseURL, requestURL, Service, out oBody, out statusCode, out responseHeader);

            JObject jObject = JObject.Parse((string)oBody);

            return jObject["result"];
        }

        /// <summary>
        /// Sends a status change for one approval record to the ApprovalStatus endpoint.
        /// </summary>
        public static string POApprovalStatus(int Id,bool status)
        {
            string baseURL = PlatformBaseLibrary.DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
            WebClient<String> oWebClient = new WebClient<string>();
            object oBody = null;
            int statusCode = 0;
            string responseHeader = "", responseBody = "";
            // The bool is concatenated through its ToString, so Id 7 with status true produces
            // ApprovalHistory/ApprovalStatus?ID=7&Status=True.
            string requestURL = "ApprovalHistory/ApprovalStatus?ID="+Id+"&Status="+status;

            // The values travel in the query string and 0 is passed as the body. The response is
            // not read, and the method returns an empty string.
            oWebClient.Update(baseURL, requestURL, 0, out oBody, out statusCode, out responseHeader);

            return "";
        }


    }
}

/*
 * Forwards password-related requests to the remote authorization service at
 * AppSettings:AuthorizeURL, with each call wrapped in an Audit.NET scope. Change-password and
 * forgot-password requests POST a DTO and parse the reply once. Mail-id and user lookups use GET
 * and first unwrap a JSON-encoded string before parsing. Every method returns only the reply's
 * "result" member. Errors are rethrown as a new Exception with the same message and the original
 * inside.
 */
using Audit.Core;
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    public class PasswordBL : IPasswordBL
    {
        /// <summary>
        /// Both the base URL and the client are per-instance fields, set when the object is
        /// constructed.
        /// </summary>
        string AuthorizeBaseURL = DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
        PlatformBase.WebClient<string> objweb = new PlatformBase.WebClient<string>();
        private object result;

        public object ChangePassword([FromBody] PasswordDTO objPassword)
        {
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";

            try
            {
                // The return inside the using block still disposes the scope, so the audit event
                // ends after the result is extracted.
                using (AuditScope auditScope = AuditScope.Create("ChangePassword: Update", () => objPassword, null))
                {
                    _message = auditScope.EventType;

                    string relativeUrl = "Password/ChangePassword";
                    // Sends the DTO in the request body. Unlike the GET methods, the reply is
                    // parsed directly as a JSON object with no unwrapping step.
                    objweb.Create(AuthorizeBaseURL, relativeUrl, objPassword, out result1, out CurrentStatus, out ErrorMessage);
                    var responsedata = Newtonsoft.Json.Linq.JObject.Parse((string)result1);
                    return responsedata["result"];
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

        public object GetUserMailId(string EmailId)
        {
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";

            try
            {
                using (AuditScope auditScope = AuditScope.Create("UserMaster: List", () => EmailId, null))
                {
                    _message = auditScope.EventType;

                    // A null email becomes an empty parameter value, and characters such as & or +
                    // are percent-encoded so they stay inside the value.
                    string relativeUrl = "Password/GetUserMailId?EmailId=" + Uri.EscapeDataString(EmailId ?? "");
                    objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                    // The first deserialization yields a string holding JSON. Assigning that
                    // dynamic string to responsestring lets JObject.Parse read it on the next
                    // line.
                    responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);
                    return jObject["result"];
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }
        public object GetUserById(int id)
        {
            List<LoginDTO> LoginDataList = null;
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";
           
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Login: List", () => LoginDataList, null))
                {
                    _message = auditScope.EventType;

                    // The integer id is appended as-is, for example "UserMaster/Get?id=42".
                    string relativeUrl = "UserMaster/Get?id=" + id;
                    objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                    responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);
                    return jObject["result"];
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

        public object ForgotPasswordSendMail([FromBody] LoginCredentialDTO objLoginCredential)
        {
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";

            try
            {
                using (AuditScope auditScope = AuditScope.Create("ForgotPassword: Update", () => objLoginCredential, null))
                {
                    _message = auditScope.EventType;

                    string relativeUrl = "LoginCredentialMail/SendMail";
                    // Posts the credential DTO to the mail endpoint and returns its "result",
                    // which is null if the reply has no such member.
                    objweb.Create(AuthorizeBaseURL, relativeUrl, objLoginCredential, out result1, out CurrentStatus, out ErrorMessage);
                    var responsedata = Newtonsoft.Json.Linq.JObject.Parse((string)result1);
                    return responsedata["result"];
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

    }
}

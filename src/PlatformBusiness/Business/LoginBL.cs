/*
 * Wraps calls to a remote authorization service whose base address comes from the
 * AppSettings:AuthorizeURL setting. Each public method builds a relative URL with query parameters
 * and issues a GET through the shared WebClient<string> instance. It then unwraps the reply in two
 * stages and hands back only its "result" member as an untyped object. Login also triggers
 * CommonMethods once the verification reply has parsed. Any failure along the way is rethrown as a
 * plain Exception that keeps the same message and holds the original as InnerException.
 */
using CoreDomain;
using Newtonsoft.Json;
using PlatformBase;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    public  class LoginBL : ILoginBL
    {
        /// <summary>
        /// A field initializer, so the configuration is read each time a LoginBL is constructed
        /// rather than once per process.
        /// </summary>
        string AuthorizeBaseURL = DataFactory.GetConfiguration()["AppSettings:AuthorizeURL"];
        WebClient<string> objweb = new WebClient<string>();
        private object result;

        public object GetRoles(string EmailId,string Password)
        {
            List<LoginDTO> LoginDataList = null;
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";
            try
            {
                // EscapeDataString keeps characters such as & or = inside a value from splitting
                // the query. For example, "a&b" becomes "a%26b", and a null argument becomes an
                // empty value.
                string relativeUrl = "Login/GetRoles?EmailId="+ Uri.EscapeDataString(EmailId ?? "")+ "&Password=" + Uri.EscapeDataString(Password ?? "");
                // CurrentStatus and ErrorMessage are not read after the call, so the outcome
                // depends only on result1 holding text that the next two lines can parse.
                objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                // The reply body is a JSON-encoded string that itself contains JSON. This first
                // pass yields the inner text, and JObject.Parse then reads that text as an object.
                responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);
                // The JObject indexer returns null when the reply has no "result" member, so
                // callers can receive null without an exception.
                return jObject["result"];
            }
            catch (Exception bl)
            {
                // Callers lose the original exception type here but can still reach it through
                // InnerException.
                throw new Exception(bl.Message, bl);
            }
        }


        public object Login(int UserId)
        {
            List<LoginDTO> LoginDataList = null;
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";

            try
            {
                string relativeUrl = "Login/GetLoginVerification?UserId=" + UserId;
                objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);
                // Runs only after the verification reply has parsed. An exception thrown inside it
                // is wrapped by the catch below, and no result is returned in that case.
                CommonMethods();
                return jObject["result"];
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

        /// <summary>
        /// Calls five CommonBL list methods in a fixed order on a fresh instance and discards what
        /// they return.
        /// </summary>
        public void CommonMethods()
        {
            CommonBL objcommon = new CommonBL();
            objcommon.OrganizationConfigList();
            objcommon.OrganizationList();
            objcommon.BranchList();
            objcommon.DepartmentList();
            objcommon.SubDepartmentList();
        }

        public object GetBranchesByUserId(int UserId)
        {
            List<LoginDTO> LoginDataList = null;
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";
         
            try
            {
                    string relativeUrl = "BranchMaster/GetBranchesByUserId?UserId=" + UserId;
                    objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                    responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);

                    return jObject["result"];
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

        public object GetRolesByUserId(int UserId,int BranchId)
        {
            List<LoginDTO> LoginDataList = null;
            object result1 = null;
            int CurrentStatus = 0;
            string ErrorMessage = "";
            string _message = null;
            string responsestring = "";
            try
            {
                // For UserId 5 and BranchId 2 the URL is
                // "RoleMaster/GetRolesByUserId?UserId=5&BranchId=2"; integers need no escaping.
                string relativeUrl = "RoleMaster/GetRolesByUserId?UserId=" + UserId+ "&BranchId="+BranchId;
                objweb.List(AuthorizeBaseURL, relativeUrl, out result1, out CurrentStatus, out ErrorMessage);
                responsestring = JsonConvert.DeserializeObject<dynamic>((string)result1);
                var jObject = Newtonsoft.Json.Linq.JObject.Parse(responsestring);
                return jObject["result"];
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
        }

       


    }
}

/*
 * Exposes session, cache-logout and shared-lookup HTTP endpoints, each handing its request to a
 * new CommonBL instance. Most lookup actions follow one flow: read the X-Auth-Token and SessionID
 * headers, check them through the Utility helpers, and serialize the business result to JSON with
 * Utility.JsonSettings(). Any error is thrown into a single catch, turned into an ErrorInfo, and
 * combined with the data by Utility.GetResult. Session, LogoutSession and GetCode return plain
 * strings instead, and Logout works directly on the Redis connection shared across all requests.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// ASP.NET Core fills [controller] with the class name minus "Controller" and [action] with
    /// each ActionName value, so SessionStorage is reached at
    /// PlatformCoreServices/Inventory/Common/Session, not at .../SessionStorage.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class CommonController : Controller
    {
        /// <summary>
        /// One static connection is shared by every request and controller instance, opened once
        /// when the type is first used. allowAdmin=true is appended because StackExchange.Redis
        /// refuses server admin commands such as FlushAllDatabases, used by Logout, unless the
        /// connection allows them. If Connect throws here, the static initializer fails and no
        /// action in this controller can run.
        /// </summary>
        static ConnectionMultiplexer _connectionMultiplexer = ConnectionMultiplexer.Connect(DataFactory.GetCacheConnectionstring() + ",allowAdmin=true");

        /// <summary>
        /// The route segment is "Session", taken from ActionName, so renaming the C# method does
        /// not change the URL.
        /// </summary>
        [HttpPost()]
        [ActionName("Session")]
        public string SessionStorage([FromBody] SessionDTO sessionDTO)
        {
            // The response is either the business layer's string, null, or an exception message,
            // all as plain text.
            string result = null;
            try
            {
                // With a missing or unparsable body the binder leaves sessionDTO null, and null is
                // returned without calling the business layer.
                if (sessionDTO is not null)
                {
                    result = new CommonBL().SessionStorage(sessionDTO);
                }

                return result;
            }
            catch (Exception exception)
            {
                // The exception text goes back as the response body, so a caller cannot tell it
                // from a successful result by type alone.
                result = exception.Message;
            }

            return result;
        }

        [HttpPost()]
        [ActionName("LogoutSession")]
        public string LogoutSession([FromBody] string key)
        {
            // Same plain-string contract as SessionStorage: business result on success, exception
            // message on failure.
            string result = null;
            try
            {
                // The key is passed on unchecked, so a missing body reaches CommonBL as null. With
                // a JSON content type the body must be a quoted JSON string such as "abc123".
                result = new CommonBL().LogoutSession(key);

                return result;
            }
            catch (Exception exception)
            {
                result = exception.Message;
            }

            return result;
        }

        /// <summary>
        /// Logout does not use the posted value except to return it. It wipes the whole cache
        /// instead of one session.
        /// </summary>
        [HttpPost()]
        [ActionName("Logout")]
        public string Logout([FromBody] string ss)
        {
            // Passing true asks only for the endpoints named in the connection string, not ones
            // discovered later, so each configured server is flushed once.
            var endpoints = _connectionMultiplexer.GetEndPoints(true);
            foreach (var endpoint in endpoints)
            {
                var server = _connectionMultiplexer.GetServer(endpoint);
                // FlushAllDatabases removes every key in every database on that server, including
                // all other users' session entries. There is no try/catch, so a Redis failure
                // surfaces as a framework error, not as a string result.
                server.FlushAllDatabases();
            }
            // The posted string is echoed back unchanged once every flush has completed.
            return ss;
        }

        /// <summary>
        /// Creates code templates from a JSON array in the body. The response is the GetResult
        /// envelope, not the raw business value.
        /// </summary>
        [HttpPost()]
        [ActionName("CreateCodeTemplate")]
        public string CreateCodeTemplate([FromBody] List<CreateCodeTemplateDTO> objCodeTemplates)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            // The header values start out empty so they are never null before the headers are
            // read.
            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            ICommonBL objCommonBL = null;
            try
            {
                // Both headers are read on every call and handed together to the auth check. The
                // business layer never sees them.
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                // If IsAuthenticated returns false, the whole inner block is skipped and nothing
                // is thrown. Data and Error both stay null, and the method returns GetResult(null,
                // null).
                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    // The helper can report success yet still hand back an exception through out.
                    // That case is treated as not authenticated.
                    if (Ex is null)
                    {
                        if (objCodeTemplates is not null)
                        {
                            objCommonBL = new CommonBL();

                            // The business result is serialized here, so GetResult receives
                            // already-formatted JSON text.
                            Data = JsonConvert.SerializeObject(objCommonBL.CreateCodeTemplate(objCodeTemplates), Utilities.JsonSettings());

                        }
                        else
                        {
                            // A null list, from a missing or unparsable body, becomes an
                            // InvalidRequest error instead of a call with null.
                            Ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Every failure path ends by throwing, so the catch block below is the only
                    // place that builds ErrorInfo.
                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                // Data is cleared so an error response never also carries data serialized before
                // the failure.
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            // GetResult merges the data and the error into the one string returned to the caller.
            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Unlike the other lookups, GetCode needs both authentication and authorization. It
        /// returns the business layer's string directly, not the GetResult envelope.
        /// </summary>
        [HttpGet()]
        [ActionName("GetCode")]
        public string GetCode(int EntityId, int HospitalId, int BranchId)
        {
            string result = UserInfoConstants.Failure;
            string data = null;
            ErrorInfo error = null;
            Exception exception = null;
            string authKey = string.Empty;
            string sessionId = string.Empty;
            CodeTemplateDTO objTemplate = new CodeTemplateDTO();
            ICommonBL commonBL = null;
            try
            {
                authKey = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);

                // && short-circuits, so IsAuthorized runs only after authentication succeeds. Its
                // out value replaces the one from IsAuthenticated, and neither value is checked
                // afterwards.
                if (Utility.IsAuthenticated(authKey, sessionId, out exception) && Utility.IsAuthorized(authKey, sessionId, out exception))
                {
                    // All three ids must be positive. For example, EntityId=5, HospitalId=2,
                    // BranchId=0 skips the call and returns null, as does any missing query value,
                    // which model binding sets to 0.
                    if (EntityId > 0 && HospitalId > 0 && BranchId > 0)
                    {
                        commonBL = new CommonBL();
                        data = commonBL.GetCode(EntityId, HospitalId, BranchId);
                    }
                }

                // Returns null for a failed check or invalid ids, otherwise whatever
                // CommonBL.GetCode produced.
                return data;
            }
            catch (Exception ex)
            {
                // On failure the exception message is the response body, the same plain-text
                // pattern as SessionStorage.
                data = ex.Message;
            }

            return data;
        }

        /// <summary>
        /// Lists code templates for a branch and organization. The ids are not range-checked here,
        /// so 0 from a missing query value is passed through.
        /// </summary>
        [HttpGet()]
        [ActionName("GetCodeTemplateList")]
        public string GetCodeTemplateList(int BranchId, int OrganizationId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            CodeTemplateListDTO objCodeTemplates = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                // Both checks must pass. Ex holds the out value of IsAuthorized, the last call
                // made, when the block is entered.
                if (Utility.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex) && Utility.IsAuthorized(AUTH_KEY, SESSION_ID, out Ex))
                {
                    // A true result with a non-null Ex from IsAuthorized still ends in the
                    // NotAuthenticatedUser error.
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();

                        Data = JsonConvert.SerializeObject(objCommonBL.GetCodeTemplateList(BranchId, OrganizationId), Utility.JsonSettings());
                    }
                    else
                    {
                        // This replaces the helper's exception, so the caller sees the generic
                        // message, not the helper's own.
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utility.GetErrorFromException(ex);
            }

            // As in CreateCodeTemplate, a false check returns GetResult(null, null) with no error
            // set.
            return Utility.GetResult(Data, Error);
        }

        /// <summary>
        /// Searches patients. Only PatientName is required; HospitalCode and VisitType may be null
        /// and are forwarded as they are.
        /// </summary>
        [HttpGet()]
        [ActionName("LoadPatient")]
        public string LoadPatient(string HospitalCode, int BranchId, string PatientName, string VisitType, int HospitalId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        // Only null is rejected; an empty PatientName passes through to the
                        // business layer's search.
                        if (PatientName is not null)
                        {
                            Data = JsonConvert.SerializeObject(new CommonBL().LoadPatient(HospitalCode, BranchId, PatientName, VisitType, HospitalId), Utilities.JsonSettings());
                        }
                        else
                        {
                            // A missing PatientName query value reports InvalidRequest through the
                            // same throw-and-catch path as auth errors.
                            Ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Looks up users by name within a hospital and branch. Authentication only, no
        /// authorization check.
        /// </summary>
        [HttpGet()]
        [ActionName("LoadUser")]
        public string LoadUser(int HospitalId, int BranchId, string UserName)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        // Only a null UserName is rejected; an empty string is forwarded, and a
                        // missing HospitalId or BranchId arrives as 0.
                        if (UserName is not null)
                        {
                            Data = JsonConvert.SerializeObject(new CommonBL().LoadUser(HospitalId, BranchId, UserName), Utilities.JsonSettings());
                        }
                        else
                        {
                            // A missing name becomes InvalidRequest, reported inside the GetResult
                            // envelope.
                            Ex = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns departments filtered by hospital code and id. Neither value is validated here,
        /// so a null code or 0 id reaches CommonBL.
        /// </summary>
        [HttpGet()]
        [ActionName("DepartmentListHMS")]
        public string DepartmentListHMS(string hospitalCode, int HospitalId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // The list is serialized with the shared JsonSettings, so its shape
                        // matches the other lookup responses.
                        Data = JsonConvert.SerializeObject(new CommonBL().DepartmentListHMS(hospitalCode, HospitalId), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns sub-departments of one department for a hospital. A missing departmentId binds
        /// to 0 and is passed on.
        /// </summary>
        [HttpGet()]
        [ActionName("SubDepartmentListHMS")]
        public string SubDepartmentListHMS(int departmentId, int HospitalId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // The response contains only what CommonBL returns for this departmentId
                        // and HospitalId pair.
                        Data = JsonConvert.SerializeObject(new CommonBL().SubDepartmentListHMS(departmentId, HospitalId), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns categories for a hospital code and id, with the same auth flow and no parameter
        /// checks.
        /// </summary>
        [HttpGet()]
        [ActionName("CategoryListHMS")]
        public string CategoryListHMS(string hospitalCode, int HospitalId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // A null hospitalCode from a missing query value is forwarded as is.
                        Data = JsonConvert.SerializeObject(new CommonBL().CategoryListHMS(hospitalCode, HospitalId), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns sub-categories of one category for a hospital. The categoryId is not
        /// range-checked.
        /// </summary>
        [HttpGet()]
        [ActionName("SubCategoryListHMS")]
        public string SubCategoryListHMS(int categoryId, int HospitalId)
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // Serialized in the same way as the department and category lists above.
                        Data = JsonConvert.SerializeObject(new CommonBL().SubCategoryListHMS(categoryId, HospitalId), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns the full organization list. It takes no filter, so authentication is the only
        /// gate.
        /// </summary>
        [HttpGet()]
        [ActionName("OrganizationList")]
        public string OrganizationList()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // Only this call's result is serialized; nothing from the request besides
                        // the headers affects it.
                        Data = JsonConvert.SerializeObject(new CommonBL().OrganizationList(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns every branch, unfiltered, after authentication.
        /// </summary>
        [HttpGet()]
        [ActionName("BranchList")]
        public string BranchList()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // The branch list is serialized with the shared JsonSettings.
                        Data = JsonConvert.SerializeObject(new CommonBL().BranchList(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Unlike DepartmentListHMS, this takes no hospital code or id and returns whatever
        /// CommonBL.DepartmentList yields for all departments.
        /// </summary>
        [HttpGet()]
        [ActionName("DepartmentList")]
        public string DepartmentList()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // An exception from the business call is caught below and returned as an
                        // ErrorInfo, not as a partial list.
                        Data = JsonConvert.SerializeObject(new CommonBL().DepartmentList(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns sub-departments without the department filter used by SubDepartmentListHMS.
        /// </summary>
        [HttpGet()]
        [ActionName("SubDepartmentList")]
        public string SubDepartmentList()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            DepartmentMasterDTO objDepartment = null;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();


                        // Serialized with the same JsonSettings as every other list in this
                        // controller.
                        Data = JsonConvert.SerializeObject(new CommonBL().SubDepartmentList(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns all users, unfiltered, after authentication only.
        /// </summary>
        [HttpGet()]
        [ActionName("ListUser")]
        public string ListUser()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        // The business result is serialized straight into Data; an empty list
                        // still counts as success, not an error.
                        Data = JsonConvert.SerializeObject(new CommonBL().ListUser(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(Data, Error);
        }

        /// <summary>
        /// Returns organization configuration entries, with the same authentication-only flow as
        /// OrganizationList.
        /// </summary>
        [HttpGet()]
        [ActionName("OrganizationConfigList")]
        public string OrganizationConfigList()
        {
            string result = UserInfoConstants.Failure;
            string Data = null;
            ErrorInfo Error = null;
            Exception Ex = null;

            string AUTH_KEY = string.Empty;
            string SESSION_ID = string.Empty;
            ICommonBL objCommonBL = null;
            try
            {
                AUTH_KEY = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SESSION_ID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AUTH_KEY, SESSION_ID, out Ex))
                {
                    if (Ex is null)
                    {
                        objCommonBL = new CommonBL();
                        // Here the constructed objCommonBL is the instance actually called.
                        Data = JsonConvert.SerializeObject(objCommonBL.OrganizationConfigList(), Utilities.JsonSettings());
                    }
                    else
                    {
                        Ex = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (Ex is not null)
                    {
                        throw Ex;
                    }
                }
            }
            catch (Exception ex)
            {
                Data = null;
                Error = Utilities.GetErrorFromException(ex);
            }

            // A failed authentication with no exception still yields GetResult(null, null), as in
            // the other lookup actions.
            return Utilities.GetResult(Data, Error);
        }

    }
}

/*
 * Exposes HTTP endpoints that create, update, list, fetch, delete and set the active flag of
 * sub-group records through SubGroupMASBL, and returns each result as JSON text. Every action
 * reads the X-Auth-Token and SessionID headers and passes them to Utility.IsAuthenticated and then
 * Utility.IsAuthorized. It then checks its input, calls a new business-layer instance and
 * serializes what comes back. The string and any ErrorInfo go to Utility.GetResult. Failures are
 * thrown inside the try so that one catch block turns them into an ErrorInfo. The controller has
 * no fields, so no state carries over between requests.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token drops the Controller suffix and [action] takes the ActionName value,
    /// so CreateSubGroupMAS is reached as POST PlatformCoreServices/Inventory/SubGroupMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SubGroupMASController : Controller
    {
        #region Create & Update SubGroup
        
        [HttpPost]
        [ActionName("Create")]
        public string CreateSubGroupMAS([FromBody] SubGroupMASDTO objSubGroupMAS)
        {
            // Starts null, so a request whose combined auth check returns false reaches GetResult
            // with a null result and a null error.
            string strResult = null;
            string resultSubGroupMAS = null;
            ErrorInfo objErr = null;
            // Holds the out values of the auth checks and, later, any validation failure; a
            // non-null value at the throw below sends control to the catch block.
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubGroupMASBL iSubGroupMASBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                // The && short-circuits: if IsAuthenticated returns false, IsAuthorized is never
                // called. If it returns true, the second call overwrites ex, so the null check
                // below sees only the authorization call's out value.
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    // If both checks return true but ex is still set, the reported error is
                    // replaced with a NotAuthenticatedUser exception.
                    if (ex == null)
                    {
                        if (objSubGroupMAS != null)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            // CreateCustom returns a string, so the serializer wraps it as a
                            // quoted JSON string literal: a result of ok becomes "ok", with quotes
                            // and escaping.
                            resultSubGroupMAS = new SubGroupMASBL().CreateCustom(objSubGroupMAS);
                            strResult = JsonConvert.SerializeObject(resultSubGroupMAS, Utility.JsonSettings());
                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Throwing the exception built here sends validation and authentication
                    // failures through the same catch conversion as business-layer failures.
                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                // Any exception type lands here, including serializer errors; the result is
                // cleared so it never travels alongside an error.
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            // GetResult receives a serialized value with a null error, a null value with an error,
            // or both null when the auth check returns false.
            return Utility.GetResult( strResult, objErr);
        }

        [HttpPost]
        [ActionName("Update")]
        public string UpdateSubGroupMAS([FromBody] SubGroupMASDTO objSubGroupMAS)
        {
            string strResult = null;
            string resultSubGroupMAS = null;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubGroupMASBL iSubGroupMASBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        if (objSubGroupMAS != null)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            // UpdateCustom also returns a string, so the payload is again a quoted
                            // JSON string; a null body is rejected before the business layer is
                            // touched.
                            resultSubGroupMAS = new SubGroupMASBL().UpdateCustom(objSubGroupMAS);
                            strResult = JsonConvert.SerializeObject(resultSubGroupMAS, Utility.JsonSettings());
                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult(strResult, objErr);
        }
        #endregion

        #region Action Methods -- CRUD Operations
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResult = null;
            List<SubGroupMASDTO> listSubGroupMAS = null;
            IEnumerable<object> resultSubGroupMASs;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;

            ISubGroupMASBL iSubGroupMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        if (listSubGroupMAS == null)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            // ListCustom yields IEnumerable<object>; the sequence is enumerated
                            // during serialization, so any deferred work in it runs inside the try
                            // and its failures are caught.
                            resultSubGroupMASs = new SubGroupMASBL().ListCustom();
                            // This call passes no Utility.JsonSettings, so the list is written
                            // with Newtonsoft's default serializer settings, unlike the other
                            // actions.
                            strResult = JsonConvert.SerializeObject(resultSubGroupMASs);

                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult(strResult, objErr);
        }

        [HttpGet]
        [ActionName("Get")]
        public string GetById(Int32 id)
        {
            string strResult = null;
            SubGroupMASDTO objSubGroupMAS = null;
            SubGroupMASDTO resultSubGroupMAS;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty; 
            
            ISubGroupMASBL iSubGroupMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        // Ids of zero or below, such as 0 or -5, raise InvalidRequest and return
                        // as an error without reaching the business layer.
                        if (id > 0)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            resultSubGroupMAS = new SubGroupMASBL().GetByIdCustom(id);
                            strResult = JsonConvert.SerializeObject(resultSubGroupMAS, Utility.JsonSettings());
                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult(strResult, objErr);
        }

        /// <summary>
        /// Id is bound by name from the query string or form values, because the route template has
        /// no placeholder for it.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strResult = null;
            Exception ex = null;
            ErrorInfo objErr = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubGroupMASBL iSubGroupMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        // There is no else branch: with Id = 0, ex stays null, nothing is thrown,
                        // and GetResult gets a null result and no error.
                        if (Id > 0)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            var result = new SubGroupMASBL().DeleteCustom(Id);
                            strResult = JsonConvert.SerializeObject(result, Utility.JsonSettings());
                        }

                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult(strResult, objErr);
        }

        /// <summary>
        /// Id and Status are both bound by name from the request; a request without Status leaves
        /// it false.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strResult = null;
            Exception ex = null;
            ErrorInfo objErr = null;
            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubGroupMASBL iSubGroupMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        if (Id > 0)
                        {
                            iSubGroupMASBL = new SubGroupMASBL();
                            // Status is passed through unchanged, so this one endpoint both
                            // activates (true) and deactivates (false) a record.
                            var result = new SubGroupMASBL().Active(Id, Status);
                            strResult = JsonConvert.SerializeObject(result, Utility.JsonSettings());
                        }

                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult(strResult, objErr);
        }
        #endregion


    }
}

/*
 * Exposes HTTP endpoints that create, update, list, fetch, delete and set the active state of
 * sub-tax master records through SubTaxMasterMASBL, returning the output as JSON text via
 * Utility.GetResult. Each request must pass Utility.IsAuthenticated followed by
 * Utility.IsAuthorized, using the X-Auth-Token and SessionID headers, before its input is checked.
 * Every action except Active calls a business method whose name ends in Custom, on a new instance
 * created for that request. Validation and authentication failures are thrown inside the try so
 * that one catch block can convert them into an ErrorInfo. Business-layer and serializer errors go
 * through that same block.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// For example, PUT PlatformCoreServices/Inventory/SubTaxMasterMAS/Active?Id=3&amp;Status=true
    /// reaches the Active action, because ActionName supplies the [action] segment.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SubTaxMasterMASController : Controller
    {
        #region Create & Update SubTaxMaster

        [HttpPost]
        [ActionName("Create")]
        public string CreateSubTaxMasterMAS([FromBody] SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            // Starts null, so when the combined auth check returns false, GetResult receives null
            // and no error.
            string strResult = null;
            string resultSubTaxMasterMAS = null;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized runs only after IsAuthenticated returns true, and it then
                // overwrites ex. The check below therefore judges only the last out value.
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    // A true result from both checks with a non-null ex is reported as
                    // NotAuthenticatedUser, not as the exception the check returned.
                    if (ex == null)
                    {
                        // A missing request body leaves the parameter null, which is reported as
                        // InvalidRequest instead of reaching the business layer.
                        if (objSubTaxMasterMAS != null)
                        {
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            // CreateCustom returns a string, which the serializer writes as a
                            // quoted JSON string: saved becomes "saved".
                            resultSubTaxMasterMAS = new SubTaxMasterMASBL().CreateCustom(objSubTaxMasterMAS);
                            strResult = JsonConvert.SerializeObject(resultSubTaxMasterMAS, Utility.JsonSettings());
                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // The throw hands any failure collected above to the catch block, so it leaves
                    // through GetResult like any other error.
                    if (ex != null) throw ex;
                }
                    
            }
            catch (Exception exp)
            {
                strResult = null;
                // Converts any caught exception into the ErrorInfo passed to GetResult; the result
                // was cleared just before.
                objErr = Utility.GetErrorFromException(exp);
            }
            finally { }
            return Utility.GetResult( strResult, objErr);
        }

        [HttpPost]
        [ActionName("Update")]
        public string UpdateSubTaxMasterMAS([FromBody] SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            string strResult = null;
            string resultSubTaxMasterMAS = null;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        if (objSubTaxMasterMAS != null)
                        {
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            // UpdateCustom returns a string as well, so the response payload is a
                            // quoted JSON string literal.
                            resultSubTaxMasterMAS = new SubTaxMasterMASBL().UpdateCustom(objSubTaxMasterMAS);
                            strResult = JsonConvert.SerializeObject(resultSubTaxMasterMAS, Utility.JsonSettings());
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
            List<SubTaxMasterMASDTO> listSubTaxMasterMAS = null;
            IEnumerable<SubTaxMasterMASDTO> resultSubTaxMasterMASs;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;

            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        if (listSubTaxMasterMAS == null)
                        {
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            // ListCustom returns IEnumerable<SubTaxMasterMASDTO>; the serializer
                            // enumerates it inside the try, so any failure during enumeration is
                            // caught.
                            resultSubTaxMasterMASs = new SubTaxMasterMASBL().ListCustom();
                            // Written without Utility.JsonSettings, so the DTOs are serialized
                            // with Newtonsoft's defaults, unlike the single-record actions.
                            strResult = JsonConvert.SerializeObject(resultSubTaxMasterMASs);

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
            SubTaxMasterMASDTO objSubTaxMasterMAS = null;
            SubTaxMasterMASDTO resultSubTaxMasterMAS;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty; 
            
            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        // Rejects ids of zero or below, for example -1, with InvalidRequest before
                        // any business call.
                        if (id > 0)
                        {
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            resultSubTaxMasterMAS = new SubTaxMasterMASBL().GetByIdCustom(id);
                            // A null DTO from GetByIdCustom serializes to the text null and is
                            // returned as data, not as an error.
                            strResult = JsonConvert.SerializeObject(resultSubTaxMasterMAS, Utility.JsonSettings());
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
        /// Id is bound by name from the query string or form values, because the route template
        /// carries only the action segment.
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
            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if ((Utility.IsAuthenticated(XToken, SessionId, out ex) && Utility.IsAuthorized(XToken, SessionId, out ex)))
                {
                    if (ex == null)
                    {
                        // No else branch: Id = 0 creates no exception, so nothing is thrown and
                        // GetResult receives a null result with a null error.
                        if (Id > 0)
                        {
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            var result = new SubTaxMasterMASBL().DeleteCustom(Id);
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
        /// Reached with HTTP PUT; a request that omits Status binds it as false.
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
            ISubTaxMasterMASBL iSubTaxMasterMASBL = null;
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
                            iSubTaxMasterMASBL = new SubTaxMasterMASBL();
                            // Unlike the other actions this calls Active directly and passes
                            // Status unchanged, so true activates and false deactivates.
                            var result = new SubTaxMasterMASBL().Active(Id, Status);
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
            // GetResult receives a serialized value with a null error, null with an error, or both
            // null when a check or guard skipped the work.
            return Utility.GetResult(strResult, objErr);
        }
        #endregion


    }
}

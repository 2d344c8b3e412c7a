/*
 * Exposes HTTP endpoints for sub-menu records and calls them through ISubMenuBL, backed by a new
 * SubMenuBL per request. Serialized results are returned via Utilities.GetResult. Each action
 * reads the X-Auth-Token and SessionID headers and checks them with Utilities.IsAuthenticated
 * alone before validating input. Results start as UserInfoConstants.Failure rather than null. A
 * request that fails the check, or that skips the business call, therefore still passes that value
 * to GetResult with no error. Any exception from validation, the business layer or serialization
 * is caught, the result is reset to null, and the exception becomes an ErrorInfo.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// With the Controller suffix dropped and ActionName applied, the list is reached as GET
    /// PlatformCoreServices/Inventory/SubMenu/List.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class SubMenuController : Controller
    {
        #region Create & Update SubMenu

        [HttpPost]
        [ActionName("Create")]
        public string CreateSubMenu([FromBody] SubMenuDTO objSubMenu)
        {
            // Keeps the Failure value when IsAuthenticated returns false, because that branch
            // neither throws nor assigns a new result.
            string strResult = UserInfoConstants.Failure;
            int resultSubMenu = 0;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubMenuBL iSubMenuBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                // Only authentication is checked here. If it returns true but still reports an
                // exception through ex, the branch below turns that into NotAuthenticatedUser.
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        if (objSubMenu != null)
                        {
                            iSubMenuBL = new SubMenuBL();
                            // Create returns an int, serialized as a bare JSON number: 12 becomes
                            // 12. A return of 0 is still passed on as data, not as an error.
                            resultSubMenu = iSubMenuBL.Create(objSubMenu);
                            strResult = JsonConvert.SerializeObject(resultSubMenu, Utilities.JsonSettings());
                        }
                        else
                            ex = new Exception(UserInfoConstants.InvalidRequest);
                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    // Throwing here routes an invalid request or an authentication problem into
                    // the same catch conversion as business-layer failures.
                    if (ex != null) throw ex;
                }
            }
            catch (Exception exp)
            {
                // Overwrites the Failure default with null so an error result carries no payload.
                strResult = null;
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            return Utilities.GetResult(strResult, objErr);
        }

        [HttpPost]
        [ActionName("Update")]
        public string UpdateSubMenu([FromBody] SubMenuDTO objSubMenu)
        {
            string strResult = UserInfoConstants.Failure;
            bool resultSubMenu = false;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubMenuBL iSubMenuBL = null;

            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        if (objSubMenu != null)
                        {
                            iSubMenuBL = new SubMenuBL();
                            // Update returns a bool, serialized as true or false; a false result
                            // comes back as data rather than as an error.
                            resultSubMenu = iSubMenuBL.Update(objSubMenu);
                            strResult = JsonConvert.SerializeObject(resultSubMenu, Utilities.JsonSettings());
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
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            return Utilities.GetResult(strResult, objErr);
        }
        #endregion

        #region Action Methods -- CRUD Operations
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResult = UserInfoConstants.Failure;
            List<SubMenuDTO> listSubMenu = null;
            IEnumerable<SubMenuDTO> resultSubMenus;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;

            ISubMenuBL iSubMenuBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        if (listSubMenu == null)
                        {
                            iSubMenuBL = new SubMenuBL();
                            // The interface reference is used for the call; the returned
                            // IEnumerable<SubMenuDTO> is enumerated by the serializer inside the
                            // try.
                            resultSubMenus = iSubMenuBL.List();
                            // No Utilities.JsonSettings here, so the list is written with
                            // Newtonsoft's default settings.
                            strResult = JsonConvert.SerializeObject(resultSubMenus);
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
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            return Utilities.GetResult(strResult, objErr);
        }

        [HttpGet]
        [ActionName("Get")]
        public string GetById(Int32 id)
        {
            string strResult = UserInfoConstants.Failure;
            SubMenuDTO objSubMenu = null;
            SubMenuDTO resultSubMenu;
            ErrorInfo objErr = null;
            Exception ex = null;

            string XToken = string.Empty;
            string SessionId = string.Empty; 
            
            ISubMenuBL iSubMenuBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        // An id of zero or below, for example 0, raises InvalidRequest without
                        // calling the business layer.
                        if (id > 0)
                        {
                            iSubMenuBL = new SubMenuBL();
                            resultSubMenu = iSubMenuBL.GetById(id);
                            // If GetById returns null, the serializer writes the text null rather
                            // than raising an error.
                            strResult = JsonConvert.SerializeObject(resultSubMenu, Utilities.JsonSettings());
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
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            return Utilities.GetResult(strResult, objErr);
        }

        /// <summary>
        /// ID is bound by name from the query string or form values, since the route template has
        /// no segment for it.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {
            string strResult = UserInfoConstants.Failure;
            Exception ex = null;
            ErrorInfo objErr = null;

            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubMenuBL iSubMenuBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        // With no else branch, ID = 0 leaves strResult as Failure and objErr null,
                        // so GetResult reports Failure without an error.
                        if (ID > 0)
                        {
                            iSubMenuBL = new SubMenuBL();
                            var result = iSubMenuBL.Delete(ID);
                            strResult = JsonConvert.SerializeObject(result, Utilities.JsonSettings());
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
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            return Utilities.GetResult(strResult, objErr);
        }

        /// <summary>
        /// Reached with HTTP PUT; Id and Status come from the request by name, and a missing Status
        /// leaves it false.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strResult = UserInfoConstants.Failure;
            Exception ex = null;
            ErrorInfo objErr = null;
            string XToken = string.Empty;
            string SessionId = string.Empty;
            ISubMenuBL iSubMenuBL = null;
            try
            {
                XToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                SessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(XToken, SessionId, out ex))
                {
                    if (ex == null)
                    {
                        if (Id > 0)
                        {
                            iSubMenuBL = new SubMenuBL();
                            // Status is passed unchanged, so the same endpoint switches a sub-menu
                            // on with true and off with false.
                            var result = iSubMenuBL.Active(Id, Status);
                            strResult = JsonConvert.SerializeObject(result, Utilities.JsonSettings());
                        }

                    }
                    else
                        ex = new Exception(UserInfoConstants.NotAuthenticatedUser);

                    if (ex != null) throw ex;
                }
            }
            catch (Exception exp)
            {
                // Any exception type is caught here, including one from serialization of the
                // Active result.
                strResult = null;
                objErr = Utilities.GetErrorFromException(exp);
            }
            finally { }
            // GetResult gets a serialized value with a null error, null with an error, or Failure
            // with no error when a check or guard skipped the work.
            return Utilities.GetResult(strResult, objErr);
        }
        #endregion


    }
}

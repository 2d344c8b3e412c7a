/*
 * Provides HTTP create, update, list, fetch and delete endpoints for department-to-role mappings
 * through DeptRoleMappingBL, using the Utilities alias for PlatformCoreServices.Utility. Unlike
 * the delivery controllers, each action checks only Utilities.IsAuthenticated and never calls
 * IsAuthorized, so any authenticated session can use every endpoint. It calls the plain Create,
 * Update, List, GetById and Delete methods on the instance it creates and has no activate action.
 * Results are serialized with Newtonsoft, and errors become an ErrorInfo, before
 * Utilities.GetResult builds the response.
 */
using System;
using Microsoft.AspNetCore.Mvc;

using PlatformBusiness;
using PlatformBusiness.Business;
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers 
{
    /// <summary>
    /// The URL shape is PlatformCoreServices/Inventory/DeptRoleMapping/{ActionName}, so the class
    /// shares the Inventory prefix with the delivery controllers.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class DeptRoleMappingController : Controller
    {
        /// <summary>
        /// A null DeptRoleMappingDTO from the body is rejected as InvalidRequest; otherwise it goes
        /// to Create unchanged.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateDeptRoleMapping([FromBody] DeptRoleMappingDTO objDeptRoleMapping)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeptRoleMappingBL objDeptRoleMappingBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Authentication is the only gate. A false return skips the block without raising
                // an error, and the objEx it set is then discarded.
                if (Utilities.IsAuthenticated(strAuthHeader, strSessionID, out objEx))
                {
                    // Even after a true return, an exception reported through objEx blocks the
                    // request as NotAuthenticatedUser.
                    if (objEx == null)
                    {
                        if (objDeptRoleMapping != null)
                        {
                            objDeptRoleMappingBL = new DeptRoleMappingBL();
                            // Unlike the delivery controllers, the business object created on the
                            // previous line is the one actually called.
                            strResult = JsonConvert.SerializeObject(objDeptRoleMappingBL.Create(objDeptRoleMapping), Utilities.JsonSettings());
                        }
                        else
                        {
                            objEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // The rethrow funnels invalid-request and not-authenticated cases into the
                    // catch so they are reported like business failures.
                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = null;
                // Builds the ErrorInfo from whichever exception arrived, whether built here or
                // thrown by DeptRoleMappingBL.
                err = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(strResult, err);
        }

        /// <summary>
        /// Same flow as Create, passing the posted mapping to Update.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateDeptRoleMapping([FromBody] DeptRoleMappingDTO objDeptRoleMapping)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeptRoleMappingBL objDeptRoleMappingBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeptRoleMapping != null)
                        {
                            objDeptRoleMappingBL = new DeptRoleMappingBL();
                            strResult = JsonConvert.SerializeObject(objDeptRoleMappingBL.Update(objDeptRoleMapping), Utilities.JsonSettings());
                        }
                        else
                        {
                            objEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = null;
                err = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(strResult, err);
        }

        /// <summary>
        /// Returns all mappings to any authenticated caller.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            DeptRoleMappingDTO objDeptRoleMapping = null;
            IDeptRoleMappingBL objDeptRoleMappingBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeptRoleMapping == null)
                        {
                            objDeptRoleMappingBL = new DeptRoleMappingBL();
                            // Serialized with Newtonsoft defaults; Utilities.JsonSettings is not
                            // applied to the list.
                            strResult = JsonConvert.SerializeObject(objDeptRoleMappingBL.List());
                        }
                        else
                        {
                            objEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = null;
                err = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(strResult, err);
        }

        /// <summary>
        /// id comes from the query or route, and any value of 0 or less, including a missing one,
        /// is rejected before GetById runs.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            DeptRoleMappingDTO objDeptRoleMapping = null;
            IDeptRoleMappingBL objDeptRoleMappingBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (id > 0)
                        {
                            objDeptRoleMappingBL = new DeptRoleMappingBL();
                            // GetById(id) runs for positive ids only; for example, id=2 yields
                            // that mapping's JSON or whatever error the business layer throws.
                            strResult = JsonConvert.SerializeObject(objDeptRoleMappingBL.GetById(id), Utilities.JsonSettings());
                        }
                        else
                        {
                            objEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = null;
                err = Utilities.GetErrorFromException(ex);
            }

            return Utilities.GetResult(strResult, err);
        }

        /// <summary>
        /// The parameter is spelled ID, but query binding ignores case, so ?id=5 or ?Id=5 reaches
        /// it as 5.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeptRoleMappingBL objDeptRoleMappingBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // With no else branch, ID values of 0 or less skip Delete entirely and
                        // produce GetResult(null, null) rather than an error.
                        if (ID > 0)
                        {
                            objDeptRoleMappingBL = new DeptRoleMappingBL();
                            strResult = JsonConvert.SerializeObject(objDeptRoleMappingBL.Delete(ID), Utilities.JsonSettings());
                        }
                    }
                    else
                    {
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = null;
                err = Utilities.GetErrorFromException(ex);
            }

            // Returns the delete outcome or the error, or both null when authentication returned
            // false or ID was not positive.
            return Utilities.GetResult(strResult, err);
        }

    }
}

/*
 * Serves HTTP create, update, list, fetch, delete and activate requests for delivery terms records
 * by calling DeliveryTermsMASBL. Each action gets the auth token and session id from the request
 * headers and requires both Utility.IsAuthenticated and Utility.IsAuthorized before touching the
 * business layer. Successful business results are turned into JSON with Newtonsoft. Failures,
 * whether thrown by the business layer or raised by the action for bad input or a failed check,
 * become an ErrorInfo through Utility.GetErrorFromException. Every action returns the string built
 * by Utility.GetResult from the result and error pair.
 */
using Audit;
using Audit.Core;
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness;
using PlatformBusiness.Business;
using System;
using System.Collections.Generic;
using System.Web;


namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes resolve as PlatformCoreServices/Inventory/DeliveryTermsMAS/ followed by the
    /// ActionName, for example .../DeliveryTermsMAS/Update for UpdateDeliveryTermsMAS.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class DeliveryTermsMASController : Controller
    {
        /// <summary>
        /// The body is deserialized into DeliveryTermsMASDTO, and a null DTO stops the action with
        /// InvalidRequest before any business object is used.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateDeliveryTermsMAS([FromBody] DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            string strMessage = UserInfoConstants.Failure;
            // Only a completed business call assigns this, so it doubles as the success marker
            // passed to GetResult.
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                // Both header values are read fresh per request; nothing about the caller is
                // stored on the controller between calls.
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized is reached only when IsAuthenticated returns true, and it
                // overwrites objEx, so any exception set by authentication alone is lost once
                // authorization runs. A false from either check skips the block, so no error is
                // thrown and GetResult gets two nulls.
                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    // A true check that still left objEx set is treated as a failed login, not as
                    // a go-ahead.
                    if (objEx == null)
                    {
                        if (objDeliveryTermsMAS != null)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            // Serialized with Utility.JsonSettings so the created record's JSON
                            // matches the other non-list endpoints.
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().CreateCustom(objDeliveryTermsMAS), Utility.JsonSettings());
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

                    // Raising the stored exception here lets the single catch below build the
                    // ErrorInfo, rather than each branch formatting its own error.
                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }

            }
            catch (Exception ex)
            {
                // Reset so the response holds the error alone.
                strResult = null;
                err = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, err);
        }
        
        /// <summary>
        /// Follows Create exactly except for calling UpdateCustom on the posted DTO.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateDeliveryTermsMAS([FromBody] DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeliveryTermsMAS != null)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            // UpdateCustom decides how the posted record is matched and saved;
                            // this action only checks that a DTO arrived.
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().UpdateCustom(objDeliveryTermsMAS), Utility.JsonSettings());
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
                err = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, err);
        }
        
        /// <summary>
        /// Lists all delivery terms for an authorized caller and takes no parameters.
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

            DeliveryTermsMASDTO objDeliveryTermsMAS = null;
            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeliveryTermsMAS == null)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            // No Utility.JsonSettings here, so ListCustom's output uses Newtonsoft
                            // defaults and may differ in shape from the single-record responses.
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().ListCustom());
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
                err = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strResult, err);
        }
        /// <summary>
        /// Reads id from the query or route; a missing or non-numeric value binds as 0 and is then
        /// refused as InvalidRequest.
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

            DeliveryTermsMASDTO objDeliveryTermsMAS = null;
            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // Only positive ids go on. For example, id=12 calls GetByIdCustom(12),
                        // while id=0 or id=-1 throws InvalidRequest.
                        if (id > 0)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            // Calls the Custom lookup on a new business object rather than the one
                            // assigned just above.
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().GetByIdCustom(id), Utility.JsonSettings());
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
                err = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, err);
        }
        
        /// <summary>
        /// Delete is reached with HTTP DELETE at .../DeliveryTermsMAS/Delete?Id=n.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // A non-positive Id has no else branch, so nothing is deleted, no
                        // exception is raised, and the response is built from a null result and a
                        // null error.
                        if (Id > 0)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().DeleteCustom(Id), Utility.JsonSettings());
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
                err = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(strResult, err);
        }
        
        /// <summary>
        /// Sets a record's active state. For example, PUT ?Id=9&amp;Status=true calls Active(9,
        /// true), and an omitted Status arrives as false.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryTermsMASBL objDeliveryTermsMASBL = null;
            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // As in Delete, an Id of 0 or less passes straight through to
                        // GetResult(null, null) without reporting InvalidRequest.
                        if (Id > 0)
                        {
                            objDeliveryTermsMASBL = new DeliveryTermsMASBL();
                            strResult = JsonConvert.SerializeObject(new DeliveryTermsMASBL().Active(Id, Status), Utility.JsonSettings());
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
                // Any exception from Active or its serialization ends here and replaces the result
                // with an error.
                strResult = null;
                err = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strResult, err);
        }
    }
}

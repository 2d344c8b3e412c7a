/*
 * Exposes HTTP endpoints that create, update, list, fetch, delete and switch on or off delivery
 * mode records by passing each request to DeliveryModeMASBL. Every action reads the X-Auth-Token
 * and SessionID headers and runs Utility.IsAuthenticated and then Utility.IsAuthorized. When both
 * pass and the input is usable, it calls one business method and serializes that method's return
 * value to JSON with Newtonsoft. Any exception along the way is caught and turned into an
 * ErrorInfo by Utility.GetErrorFromException, including the exceptions an action raises itself for
 * bad input. Each action ends by handing the JSON string and the error to Utility.GetResult, and
 * the string that call returns is the response body.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;


using PlatformBaseLibrary;
using PlatformBusiness;
using PlatformBusiness.Business;
using CoreDomain ;
using Newtonsoft.Json;
using Audit;
using Audit.Core;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token drops the Controller suffix and [action] takes the ActionName value.
    /// So creating a record is reached at PlatformCoreServices/Inventory/DeliveryModeMAS/Create,
    /// not under the method name CreateDeliveryModeMAS.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class DeliveryModeMASController : Controller
    {
        /// <summary>
        /// The record comes from the JSON request body, and a null objDeliveryModeMAS is reported
        /// as an invalid request instead of reaching the business layer.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateDeliveryModeMAS([FromBody] DeliveryModeMASDTO objDeliveryModeMAS)
        {
            string strMessage = UserInfoConstants.Failure;
            // Stays null unless the business call and its serialization both complete, so every
            // failure path leaves GetResult with no payload.
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                // Convert.ToString on the header indexer turns an absent header into an empty
                // string, so the checks below receive a string either way.
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Because && short-circuits, IsAuthorized runs only after IsAuthenticated returns
                // true. Both write the same out variable, so the objEx tested next is the one
                // IsAuthorized left. If either check returns false, the whole block is skipped
                // without raising anything, and the action returns GetResult(null, null).
                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    // Handles a check that returned true but still reported an exception; such a
                    // request is rejected as NotAuthenticatedUser below instead of going on.
                    if (objEx == null)
                    {
                        if (objDeliveryModeMAS != null)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            // CreateCustom's return value is serialized with the shared
                            // Utility.JsonSettings, so its JSON is shaped the same way as the
                            // Update, Get, Delete and Active responses.
                            strResult = JsonConvert.SerializeObject(new DeliveryModeMASBL().CreateCustom(objDeliveryModeMAS), Utility.JsonSettings());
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

                    // Throwing inside the try routes the invalid-request and not-authenticated
                    // errors through the same catch as business-layer failures, so the client sees
                    // one error format for all of them.
                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception ex)
            {
                // Makes sure the response carries only the error, whatever was assigned before the
                // exception.
                strResult = null;
                err = Utility.GetErrorFromException(ex);
            }

            // On the normal paths GetResult receives either a JSON result or an error. It receives
            // both null when an auth check returns false or a non-positive Id skips the business
            // call.
            return Utility.GetResult(strResult, err);
        }
        
        /// <summary>
        /// Follows the Create flow step for step and differs only in calling UpdateCustom, so a
        /// null body is again rejected as InvalidRequest.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateDeliveryModeMAS([FromBody] DeliveryModeMASDTO objDeliveryModeMAS)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeliveryModeMAS != null)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            strResult = JsonConvert.SerializeObject(new DeliveryModeMASBL().UpdateCustom(objDeliveryModeMAS), Utility.JsonSettings());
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
        /// Takes no input and returns every record the business layer's ListCustom yields.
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

            DeliveryModeMASDTO objDeliveryModeMAS = null;
            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDeliveryModeMAS == null)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            // Unlike the other actions, this serializes with Newtonsoft's default
                            // settings instead of Utility.JsonSettings, so anything those settings
                            // change is absent from the list output.
                            strResult = JsonConvert.SerializeObject(new DeliveryModeMASBL().ListCustom());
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
        /// id binds from the query string or route values, for example GET
        /// .../DeliveryModeMAS/Get?id=7. An absent or non-numeric id binds as 0.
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
            DeliveryModeMASDTO objDeliveryModeMAS = null;
            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // Zero and negative ids are refused with InvalidRequest before the
                        // business layer is touched; id=7 passes and reaches GetById(7).
                        if (id > 0)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            // Uses the instance created on the previous line and the plain GetById
                            // method, not a Custom variant as the other actions do.
                            strResult = JsonConvert.SerializeObject(objDeliveryModeMASBL.GetById(id), Utility.JsonSettings());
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
        /// The parameter is named Id with a capital I, and query binding ignores case, so ?id=3 and
        /// ?Id=3 both set it to 3.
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

            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // Unlike Get, there is no else branch here. An Id of 0 or less skips
                        // DeleteCustom without setting objEx, so the caller gets GetResult(null,
                        // null) rather than an InvalidRequest error.
                        if (Id > 0)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            strResult = JsonConvert.SerializeObject(new DeliveryModeMASBL().DeleteCustom(Id), Utility.JsonSettings());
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
        /// Uses PUT with Id and Status taken from the query. For example, ?Id=4&amp;Status=false
        /// passes (4, false) to the business Active method, and a missing Status binds as false.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id,bool Status)
        {
            string strMessage = UserInfoConstants.Failure;
            string strResult = null;
            ErrorInfo err = null;
            Exception objEx = null;
            string strAuthHeader = string.Empty;
            string strSessionID = string.Empty;

            IDeliveryModeMASBL objDeliveryModeMASBL = null;

            try
            {
                strAuthHeader = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(strAuthHeader, strSessionID, out objEx) && Utility.IsAuthorized(strAuthHeader, strSessionID, out objEx))
                {
                    if (objEx == null)
                    {
                        // Same guard as Delete: a non-positive Id skips the call and yields
                        // neither a result nor an error.
                        if (Id > 0)
                        {
                            objDeliveryModeMASBL = new DeliveryModeMASBL();
                            // Whatever Active returns, such as a success flag or the updated
                            // record, is serialized as is; this action adds no check of its own on
                            // the outcome.
                            strResult = JsonConvert.SerializeObject(new DeliveryModeMASBL().Active(Id, Status), Utility.JsonSettings());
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
    }
}

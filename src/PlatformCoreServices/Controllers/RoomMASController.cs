/*
 * Handles room records: create, update, list, get by id, delete and an activation toggle. Each
 * action reads the X-Auth-Token and SessionID headers and needs both Utility.IsAuthenticated and
 * Utility.IsAuthorized to return true with no exception reported. It checks its input where it has
 * one and then calls the room business layer. Create, update, list, delete and activation call
 * methods on a RoomMASBL instance made inline, while get by id goes through the IRoomMASBL
 * interface. Results are serialized with Newtonsoft and wrapped by Utility.GetResult, and any
 * exception in the try block becomes ErrorInfo.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// With [controller] resolving to RoomMAS, the activation action is reached as PUT
    /// PlatformCoreServices/Inventory/RoomMAS/Active.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class RoomMASController : Controller
    {
        /// <summary>
        /// A room from the JSON body goes to RoomMASBL.CreateCustom. A null body yields
        /// InvalidRequest and no business call.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateRoomMAS([FromBody]RoomMASDTO objRoomMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // IsAuthorized is evaluated only when IsAuthenticated returns true, and it
                // overwrites exp, so the later null test sees the authorization outcome.
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRoomMAS != null)
                        {
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            // CreateCustom's return value is serialized with the shared
                            // Utility.JsonSettings before wrapping.
                            output = JsonConvert.SerializeObject(new PlatformBusiness.Business.RoomMASBL().CreateCustom(objRoomMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            // InvalidRequest is stored, not thrown, so the single throw below
                            // handles it together with login failures.
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Authentication and authorization both passed but an exception came back.
                        // It is replaced with NotAuthenticatedUser so the client sees that
                        // message.
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Follows the same flow as Create, but the room goes to RoomMASBL.UpdateCustom.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateRoomMAS([FromBody]RoomMASDTO objRoomMAS)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Update performs the same two checks as Create, so a session must pass both
                // before UpdateCustom is reached.
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRoomMAS != null)
                        {
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            output = JsonConvert.SerializeObject(new PlatformBusiness.Business.RoomMASBL().UpdateCustom(objRoomMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }
        /// <summary>
        /// Returns the result of RoomMASBL.ListCustom. No serializer settings are passed, so
        /// Newtonsoft defaults apply, unlike in the other room actions.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RoomMASDTO objRoomDTO = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRoomDTO == null)
                        {
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            output = JsonConvert.SerializeObject(new PlatformBusiness.Business.RoomMASBL().ListCustom());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// Only positive ids reach GetById; zero, negatives and a missing id, which binds to 0,
        /// raise InvalidRequest. For example, ?id=9 serializes GetById(9) with the shared settings.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            RoomMASDTO objRoomMAS = null;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (id > 0)
                        {
                            // Unlike the other room actions, this one makes its business call
                            // through the interface-typed variable.
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            output = JsonConvert.SerializeObject(objRoomBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }

        /// <summary>
        /// A positive Id goes to RoomMASBL.DeleteCustom. With an Id of 0 or less there is no else
        /// branch, so the business layer is not called and no InvalidRequest is raised.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {

            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            output = JsonConvert.SerializeObject(new PlatformBusiness.Business.RoomMASBL().DeleteCustom(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Throwing from one place routes login failures through the same catch as
                    // errors from DeleteCustom.
                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            return Utility.GetResult(output, objError);
        }


        /// <summary>
        /// Served for HTTP PUT with Id and Status bound from the route or query string. For
        /// example, ?Id=7&amp;Status=false passes (7, false) to RoomMASBL.Active. Status accepts
        /// true or false, and a missing Status binds to false. As in Delete, an Id of 0 or less
        /// skips the business call without raising InvalidRequest.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id, bool Status)
        {

            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(Request.Headers["SessionID"]);
                // Active is gated by the same authentication and authorization pair, so a session
                // for which IsAuthorized returns false does not reach Active.
                if (Utility.IsAuthenticated(AccessToken, strSessionID, out exp) && Utility.IsAuthorized(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (Id > 0)
                        {
                            PlatformBusiness.Business.IRoomMASBL objRoomBL = new PlatformBusiness.Business.RoomMASBL();
                            // Active's result is serialized with the shared settings, and the
                            // Status value is passed through unchanged.
                            output = JsonConvert.SerializeObject(new PlatformBusiness.Business.RoomMASBL().Active(Id, Status), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                // Output is cleared so the response carries only the ErrorInfo derived from the
                // caught exception.
                output = null;
                objError = Utility.GetErrorFromException(ex);
            }
            // The returned string is the whole HTTP response body; the controller does not choose
            // a status code.
            return Utility.GetResult(output, objError);
        }
    }
}

/*
 * Manages roles through create, update, list, get and delete actions. Each action reads the
 * X-Auth-Token and SessionID headers and requires only Utilities.IsAuthenticated to succeed. It
 * checks its input where it takes one and then calls a new RoleBL through the IRoleBL interface.
 * Business results are serialized with Newtonsoft and wrapped by Utilities.GetResult. Any
 * exception raised in the try block, including those built from UserInfoConstants messages, is
 * converted to ErrorInfo instead. The Utilities alias refers to PlatformCoreServices.Utility.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using CoreDomain;
using Utilities = PlatformCoreServices.Utility;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routes resolve to PlatformCoreServices/Inventory/Role/{action}, so deleting role 4 is DELETE
    /// .../Role/Delete?ID=4.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class RoleController : Controller
    {
        /// <summary>
        /// Takes one role in the JSON body. A body that binds to null is rejected with
        /// InvalidRequest before any business object exists. Otherwise the role goes to
        /// RoleBL.Create and its result is serialized with the shared JsonSettings.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateRole([FromBody]RoleDTO objRole)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                // Headers are read on every call; no session or token is cached in the controller.
                AccessToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(this.Request.Headers["SessionID"]);
                // Unlike the room and rate-contract controllers, role actions do not call
                // IsAuthorized. Any session that passes authentication with no exception reported
                // therefore reaches the business layer.
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRole != null)
                        {
                            PlatformBusiness.Business.IRoleBL objRoleBL = new PlatformBusiness.Business.RoleBL();
                            output = JsonConvert.SerializeObject(objRoleBL.Create(objRole), Utilities.JsonSettings());
                        }
                        else
                        {
                            exp = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Reached when IsAuthenticated returns true but still reports an
                        // exception. That exception is discarded and a NotAuthenticatedUser one
                        // takes its place.
                        exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    // Deferring the throw lets both failure kinds flow through the single catch
                    // block, which formats them like business-layer errors.
                    if (exp != null)
                        throw exp;
                }

            }
            catch (Exception ex)
            {
                output = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }


        /// <summary>
        /// Mirrors Create, sending a non-null role to RoleBL.Update; the same null-body rejection
        /// applies.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateRole([FromBody]RoleDTO objRole)
        {
            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(this.Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRole != null)
                        {
                            PlatformBusiness.Business.IRoleBL objRoleBL = new PlatformBusiness.Business.RoleBL();
                            // Update's result is serialized with the same shared settings as
                            // Create's, so their JSON follows one set of options.
                            output = JsonConvert.SerializeObject(objRoleBL.Update(objRole), Utilities.JsonSettings());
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
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }

        /// <summary>
        /// Returns the business layer's full role list. SerializeObject gets no settings here, so
        /// the output uses Newtonsoft defaults rather than Utilities.JsonSettings.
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
            RoleDTO objRoleDTO = null;
            try
            {
                AccessToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(this.Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (objRoleDTO == null)
                        {
                            PlatformBusiness.Business.IRoleBL objRoleBL = new PlatformBusiness.Business.RoleBL();
                            output = JsonConvert.SerializeObject(objRoleBL.List());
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
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }

        /// <summary>
        /// The id binds from the route or query string. Zero, negatives and a missing value (which
        /// binds to 0) all produce InvalidRequest, so only positive ids reach RoleBL.GetById. For
        /// example, ?id=5 returns the serialized result of GetById(5).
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
            RoleDTO objRoleDTO = null;
            try
            {
                AccessToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(this.Request.Headers["SessionID"]);
                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (id > 0)
                        {
                            PlatformBusiness.Business.IRoleBL objRoleBL = new PlatformBusiness.Business.RoleBL();
                            output = JsonConvert.SerializeObject(objRoleBL.GetById(id), Utilities.JsonSettings());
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
                objError = Utilities.GetErrorFromException(ex);
            }
            return Utilities.GetResult(output, objError);
        }


        /// <summary>
        /// A positive ID is handed to RoleBL.Delete and the serialized result is returned. With an
        /// ID of 0 or less there is no else branch, so no business call is made and no exception is
        /// raised.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int ID)
        {

            string strResult = UserInfoConstants.Failure;
            string output = null;
            ErrorInfo objError = null;
            Exception exp = null;
            string AccessToken = string.Empty;
            string strSessionID = string.Empty;
            try
            {
                AccessToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                strSessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utilities.IsAuthenticated(AccessToken, strSessionID, out exp))
                {
                    if (exp == null)
                    {
                        if (ID > 0)
                        {
                            PlatformBusiness.Business.IRoleBL objRoleBL = new PlatformBusiness.Business.RoleBL();
                            output = JsonConvert.SerializeObject(objRoleBL.Delete(ID), Utilities.JsonSettings());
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
                // Output is nulled so the response carries only the error built from the caught
                // exception.
                output = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // The action's whole response is this string; the controller does not set an HTTP
            // status code itself.
            return Utilities.GetResult(output, objError);
        }

    }
}

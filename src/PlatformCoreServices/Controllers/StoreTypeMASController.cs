/*
 * Serves store type master records with the same route pattern and request pipeline as the store
 * endpoints. The X-Auth-Token and SessionID headers are checked through Utility, input is
 * validated, and a new StoreTypeMASBL per request carries out Create, Update, List, GetById or
 * Delete. The business object is held in the interface-typed local and called through
 * IStoreTypeMASBL, and its return value is serialized directly. Errors from either the business
 * layer or local validation become ErrorInfo in one catch, and Utility.GetResult builds every
 * response string.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using System;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Requests reach this class at PlatformCoreServices/Inventory/StoreTypeMAS/ followed by the
    /// action name, for example GET .../StoreTypeMAS/Get?id=2.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StoreTypeMASController : Controller
    {
        /// <summary>
        /// Creates a store type from the JSON body. A null body, whether missing or not bindable,
        /// is reported as InvalidRequest before StoreTypeMASBL is created.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStoreTypeMAS([FromBody] StoreTypeMASDTO objStoreTypeMAS)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreTypeMASBL _StoreTypeMASBL = null;

            try
            {
                // Absent headers become empty strings and are still passed to the checks below.
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                // If IsAuthenticated returns false, IsAuthorized is never called and the block is
                // skipped, so the response has neither data nor error. The out argument ends up
                // holding what the last check to run wrote into it.
                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    // A non-null exception left by the checks is discarded and replaced with
                    // NotAuthenticatedUser.
                    if (exe == null)
                    {
                        if (objStoreTypeMAS != null)
                        {
                            _StoreTypeMASBL = new StoreTypeMASBL();
                            jsonData = JsonConvert.SerializeObject(_StoreTypeMASBL.Create(objStoreTypeMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            exe = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exe = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Rethrowing sends local validation errors down the same catch path as
                    // exceptions from StoreTypeMASBL.
                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                // Dropping jsonData keeps error responses free of data.
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(jsonData, errorInfo);
        }

        /// <summary>
        /// Updates a store type from the body through Update. Beyond the null check, nothing in the
        /// DTO is validated here.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStoreTypeMAS([FromBody] StoreTypeMASDTO objStoreTypeMAS)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreTypeMASBL _StoreTypeMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (objStoreTypeMAS != null)
                        {
                            _StoreTypeMASBL = new StoreTypeMASBL();
                            jsonData = JsonConvert.SerializeObject(_StoreTypeMASBL.Update(objStoreTypeMAS), Utility.JsonSettings());
                        }
                        else
                        {
                            exe = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exe = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(jsonData, errorInfo);
        }

        /// <summary>
        /// Returns the store types from List, serialized with default Newtonsoft settings rather
        /// than Utility.JsonSettings().
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            StoreTypeMASDTO _StoreTypeMASDTO = null;
            IStoreTypeMASBL _StoreTypeMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (_StoreTypeMASDTO == null)
                        {
                            _StoreTypeMASBL = new StoreTypeMASBL();
                            jsonData = JsonConvert.SerializeObject(_StoreTypeMASBL.List());
                        }
                        else
                        {
                            exe = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exe = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(jsonData, errorInfo);
        }

        /// <summary>
        /// Loads one store type and keeps it in the local DTO before serializing it. Ids of zero or
        /// below, including an omitted id, become InvalidRequest. A positive id such as 4 goes to
        /// GetById, and whatever comes back is serialized; a null result becomes the JSON text
        /// null.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            StoreTypeMASDTO _StoreTypeMASDTO = null;
            IStoreTypeMASBL _StoreTypeMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (id > 0)
                        {
                            _StoreTypeMASBL = new StoreTypeMASBL();

                            _StoreTypeMASDTO = _StoreTypeMASBL.GetById(id);
                            jsonData = JsonConvert.SerializeObject(_StoreTypeMASDTO, Utility.JsonSettings());
                        }
                        else
                        {
                            exe = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        exe = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(jsonData, errorInfo);
        }

        /// <summary>
        /// Deletes through StoreTypeMASBL.Delete when Id is positive. A non-positive Id skips the
        /// call without raising an error, leaving both data and error null for GetResult.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreTypeMASBL _StoreTypeMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (Id > 0)
                        {
                            _StoreTypeMASBL = new StoreTypeMASBL();
                            jsonData = JsonConvert.SerializeObject(_StoreTypeMASBL.Delete(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        exe = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(jsonData, errorInfo);
        }
    }
}

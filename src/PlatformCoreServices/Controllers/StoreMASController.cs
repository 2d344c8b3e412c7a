/*
 * Exposes store master records over HTTP: each action reads the X-Auth-Token and SessionID
 * headers, runs the authentication and authorization checks in Utility, validates its input, and
 * hands the work to a newly created StoreMASBL whose return value is serialized to JSON with
 * Newtonsoft. Any failure lands in a single catch that turns it into an ErrorInfo, whether the
 * business layer raised it or the action built an Exception and threw it. Every action returns the
 * string produced by Utility.GetResult from the JSON and the error, so callers read both success
 * and failure from the body. The controller keeps no state between requests.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using PlatformBusiness.Business;
using Microsoft.Extensions.Configuration;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Together with the ActionName attributes, this template gives each action a fixed path, for
    /// example UpdateStoreMAS answers POST PlatformCoreServices/Inventory/StoreMAS/Update. The
    /// route has no parameter segments, so scalar arguments such as id or OrganizationId are bound
    /// from the query string.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StoreMASController : Controller
    {
        /// <summary>
        /// Creates a store from the JSON body through StoreMASBL.CreateCustom. A body that is
        /// missing or cannot be bound arrives as null and is reported as InvalidRequest before the
        /// business layer is touched.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStoreMAS([FromBody] StoreMASDTO objStoreMAS)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                // Reading a header that is absent does not throw, so a request without a token or
                // session id reaches the checks below with an empty string.
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                // The && short-circuits, so IsAuthorized runs only after IsAuthenticated returns
                // true. When either returns false the whole block is skipped, nothing is thrown,
                // and GetResult is called with null data and null error. Because exe is an out
                // argument to both calls, after this line it holds the value IsAuthorized wrote.
                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    // Even when both checks return true, a non-null exe is replaced below by a
                    // NotAuthenticatedUser exception, so the caller sees that message instead of
                    // the one IsAuthorized produced.
                    if (exe == null)
                    {
                        if (objStoreMAS != null)
                        {
                            _StoreMASBL = new StoreMASBL();
                            // Whatever CreateCustom returns is serialized as it stands, using the
                            // shared options from Utility.JsonSettings().
                            var data = new StoreMASBL().CreateCustom(objStoreMAS);
                            jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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

                    // Throwing the locally built exception sends it through the same catch as
                    // business-layer failures, so both kinds reach the caller in one ErrorInfo
                    // format.
                    if (exe != null)
                        throw exe;
                }
            }
            catch (Exception ex)
            {
                // Clearing jsonData ensures GetResult receives either data or an error, not both.
                jsonData = null;
                errorInfo = Utility.GetErrorFromException(ex);
            }

            // Every path reaches this line, including the one where a check returned false and
            // both arguments are still null.
            return Utility.GetResult(jsonData, errorInfo);
        }


        /// <summary>
        /// Same flow as Create but calls UpdateCustom. Apart from the null check, nothing in the
        /// DTO is validated here; UpdateCustom receives it exactly as bound from the body.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStoreMAS([FromBody] StoreMASDTO objStoreMAS)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (objStoreMAS != null)
                        {
                                _StoreMASBL = new StoreMASBL();

                                var data = new StoreMASBL().UpdateCustom(objStoreMAS);
                                jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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
        /// Returns the stores from ListCustom, which takes no filter argument. Unlike the
        /// single-record actions, it serializes with Newtonsoft defaults instead of
        /// Utility.JsonSettings(), so any options that JsonSettings sets do not apply to this
        /// output.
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
            StoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (_StoreMASDTO == null)
                        {
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().ListCustom();
                            jsonData = JsonConvert.SerializeObject(data);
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
        /// Returns the branches for one organization via StoreMASBL.LoadBranch. OrganizationId is
        /// not range-checked: a request without it binds to 0, and zero or negative values go
        /// straight to the business layer. The output uses default serializer settings.
        /// </summary>
        [HttpGet]
        [ActionName("LoadBranch")]
        public string LoadBranch(int OrganizationId)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            StoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (_StoreMASDTO == null)
                        {
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().LoadBranch(OrganizationId);
                            jsonData = JsonConvert.SerializeObject(data);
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
        /// Fetches one store through GetByIdCustom. The id must be positive: ?id=7 reaches the
        /// business layer, while ?id=0, a negative value, or an omitted id (which binds to 0)
        /// becomes an InvalidRequest error before any lookup.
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
            StoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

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
                            _StoreMASBL = new StoreMASBL();

                            var data = new StoreMASBL().GetByIdCustom(id);
                            jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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
        /// Returns the detailed view of one store from StoreMASBL.GetStoreDetailsById. The query
        /// parameter is named StoreId, not id, and as in Get, values of zero or below are rejected
        /// with InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("GetStoreDetailsById")]
        public string GetStoreDetailsById(int StoreId)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            CustomStoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (StoreId > 0)
                        {
                            _StoreMASBL = new StoreMASBL();
                            
                            var data = new StoreMASBL().GetStoreDetailsById(StoreId);
                            jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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
        /// Deletes a store through DeleteCustom and returns the serialized result of that call.
        /// Unlike Get, a non-positive Id is not reported as InvalidRequest: the call is skipped,
        /// exe stays null, and the response carries neither data nor error.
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
            IStoreMASBL _StoreMASBL = null;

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
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().DeleteCustom(Id);
                            jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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
        /// Passes Id and Status to StoreMASBL.Active under HTTP PUT. Both come from the query
        /// string, and an omitted Status binds to false, so a request carrying only Id=5 sends
        /// Status false for store 5. As in Delete, a non-positive Id returns neither data nor
        /// error.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public string Active(int Id,bool Status)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            IStoreMASBL _StoreMASBL = null;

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
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().Active(Id,Status);
                            jsonData = JsonConvert.SerializeObject(data, Utility.JsonSettings());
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
        /// Passes UserId and OrganizationId to StoreMASBL.ListByUserId and returns its result
        /// serialized with default Newtonsoft settings. Neither value is range-checked, so an
        /// omitted one reaches the business layer as 0.
        /// </summary>
        [HttpGet]
        [ActionName("ListByUserId")]
        public string ListByUserId(int UserId,int OrganizationId)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            StoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (_StoreMASDTO == null)
                        {
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().ListByUserId(UserId, OrganizationId);
                            jsonData = JsonConvert.SerializeObject(data);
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
        /// Forwards the Hospitalid string unchanged to StoreMASBL.ListByHMSUserId; it is neither
        /// parsed nor checked. If the query omits it, model binding leaves it null, and that null
        /// is what the business layer receives. The output uses default serializer settings, as in
        /// the other list actions.
        /// </summary>
        [HttpGet]
        [ActionName("ListByHMSUserId")]
        public string ListByHMSUserId(string Hospitalid)
        {
            string result = UserInfoConstants.Failure;
            string jsonData = null;
            ErrorInfo errorInfo = null;
            Exception exe = null;
            string Authorization = string.Empty;
            string SessionID = string.Empty;
            StoreMASDTO _StoreMASDTO = null;
            IStoreMASBL _StoreMASBL = null;

            try
            {
                Authorization = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
                SessionID = Convert.ToString(this.Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(Authorization, SessionID, out exe) && Utility.IsAuthorized(Authorization, SessionID, out exe))
                {
                    if (exe == null)
                    {
                        if (_StoreMASDTO == null)
                        {
                            _StoreMASBL = new StoreMASBL();
                            var data = new StoreMASBL().ListByHMSUserId(Hospitalid);
                            jsonData = JsonConvert.SerializeObject(data);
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
    }
}

/*
 * Exposes HTTP endpoints that create, update, list, fetch, delete and set the active status of
 * menu records, and that return a menu/sub-menu listing. Each endpoint builds its own MenuBL, and
 * no state is shared between requests. Every action reads the X-Auth-Token and SessionID headers
 * and passes them to Utilities.IsAuthenticated. It then applies a guard, serializes the MenuBL
 * result with Newtonsoft.Json and hands either that JSON or an ErrorInfo to Utilities.GetResult.
 * Exceptions raised inside the try block are turned into an ErrorInfo by
 * Utilities.GetErrorFromException, whether they are built here from a UserInfoConstants message or
 * thrown by MenuBL or by serialization.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;
using Utilities = PlatformCoreServices.Utility;
namespace PlatformCoreServices.Controllers {
    /// <summary>
    /// The [action] token takes the ActionName value, not the method name, so CreateMenu is reached
    /// at PlatformCoreServices/Inventory/Menu/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class MenuController : Controller {
        /// <summary>
        /// The menu arrives as a JSON request body. If the body is empty or cannot be bound,
        /// objMenu is null and the request is rejected with InvalidRequest.
        /// </summary>
        [HttpPost, ActionName("Create")]
        public string CreateMenu([FromBody] MenuDTO objMenu) {
            string result = UserInfoConstants.Failure;

            // Holds the serialized business result. It stays null on every failure path, so
            // GetResult receives either content or an error.
            string Content = null;
            ErrorInfo objError = null;
            // Receives the out value from IsAuthenticated and is also reused for validation
            // failures. A non-null value at the end of the if block is thrown into the catch
            // below.
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IMenuBL objMenuBL = null;
            try {
                // Convert.ToString turns the header value into a plain string for the
                // authentication call.
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // When IsAuthenticated returns false, none of the inner block runs. Content and
                // objError both stay null, and that pair is what GetResult receives.
                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    // IsAuthenticated can report true and still hand back an exception. That case
                    // is treated as not authenticated in the else branch.
                    if(objException == null) {
                        if(objMenu != null) {
                            objMenuBL = new MenuBL();
                            // Create's return value is serialized with the shared
                            // Utilities.JsonSettings(), and the resulting string becomes the
                            // response content.
                            Content = JsonConvert.SerializeObject(objMenuBL.Create(objMenu), Utilities.JsonSettings());
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        // Replaces whatever exception IsAuthenticated produced with a
                        // NotAuthenticatedUser message, so the caller sees that constant rather
                        // than the original text.
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        // Throwing here routes every validation and authentication failure through
                        // the same catch, so there is one error-formatting path.
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                // Resetting Content makes sure a partly completed step cannot leave content next
                // to an error when GetResult is called.
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// Mirrors CreateMenu but calls MenuBL.Update. It is reached at .../Menu/Update and also
        /// uses POST, not PUT.
        /// </summary>
        [HttpPost, ActionName("Update")]
        public string UpdateMenu([FromBody] MenuDTO objMenu) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IMenuBL objMenuBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        if(objMenu != null) {
                            objMenuBL = new MenuBL();
                            // Update's result is serialized with the same shared settings as
                            // Create.
                            Content = JsonConvert.SerializeObject(objMenuBL.Update(objMenu), Utilities.JsonSettings());
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// Takes no arguments. objMenu is only declared locally, so the guard below compares it
        /// while it still holds its initial null.
        /// </summary>
        [HttpGet, ActionName("List")]
        public string List() {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            MenuDTO objMenu = null;
            IMenuBL objMenuBL = null;

            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        if(objMenu == null) {
                            objMenuBL = new MenuBL();
                            // Unlike Create and Update, this serializes with Newtonsoft's default
                            // settings rather than Utilities.JsonSettings().
                            Content = JsonConvert.SerializeObject(objMenuBL.List());
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }

            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output

            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// id is bound from the query string, for example .../Menu/Get?id=5. If the parameter is
        /// missing, it binds to 0.
        /// </summary>
        [HttpGet, ActionName("Get")]
        public string GetById(int id) {
            string result = UserInfoConstants.Failure;
            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            MenuDTO objMenu = null;
            IMenuBL objMenuBL = null;

            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // Only positive ids reach MenuBL. With id=0 or id=-3, the InvalidRequest
                        // exception is set, thrown below and returned as an error.
                        if(id > 0) {
                            objMenuBL = new MenuBL();
                            Content = JsonConvert.SerializeObject(
                                        objMenuBL.GetById(id)
                                            , Utilities.JsonSettings()
                                            );
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }

            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output

            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// Answers HTTP DELETE at .../Menu/Delete?ID=n and serializes whatever MenuBL.Delete
        /// returns.
        /// </summary>
        [HttpDelete, ActionName("Delete")]
        public string Delete(int ID) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IMenuBL objMenuBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // There is no else here. For ID <= 0, no exception is set, nothing is
                        // thrown, and GetResult receives null content and a null error.
                        if(ID > 0) {
                            objMenuBL = new MenuBL();
                            Content = JsonConvert.SerializeObject(objMenuBL.Delete(ID), Utilities.JsonSettings());
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// The route segment is spelled exactly as the ActionName string, so clients must call
        /// .../Menu/Avtive with HTTP PUT. The handler forwards to MenuBL.Active.
        /// </summary>
        [HttpPut, ActionName("Avtive")]
        public string Avtive(int Id, bool Status) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IMenuBL objMenuBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // As in Delete, a non-positive Id produces neither content nor an error. A
                        // missing Status query value binds to false.
                        if(Id > 0) {
                            objMenuBL = new MenuBL();
                            Content = JsonConvert.SerializeObject(objMenuBL.Active(Id, Status), Utilities.JsonSettings());
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// Returns the result of MenuBL.GetMenuSubMenuList for a type, role and organization, all
        /// read from the query string.
        /// </summary>
        [HttpGet, ActionName("GetMenuSubMenuList")]
        public string GetMenuSubMenuList(int Type, int RoleId, int OrganizationId) {
            string result = UserInfoConstants.Failure;
            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            MenuDTO objMenu = null;
            IMenuBL objMenuBL = null;

            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // objMenu is the local declared null above, so this guard compares that
                        // initial value.
                        if(objMenu == null) {
                            objMenuBL = new MenuBL();
                            // The three integers are passed through with no range check, and any
                            // missing one binds to 0. The result uses default Newtonsoft settings.
                            Content = JsonConvert.SerializeObject(
                                        objMenuBL.GetMenuSubMenuList(Type, RoleId, OrganizationId)
                                        );
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }

            } catch(Exception ex) {
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }
    }
}

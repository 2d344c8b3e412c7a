/*
 * Provides create, update, list, get and delete endpoints for module records, each backed by a
 * fresh ModuleBL instance. Every action reads the X-Auth-Token and SessionID headers and
 * authenticates through Utilities.IsAuthenticated. It then checks its input, serializes the
 * ModuleBL result with Newtonsoft.Json and returns the string built by Utilities.GetResult.
 * Failures are thrown inside the try block and reach the caller as an ErrorInfo from
 * Utilities.GetErrorFromException.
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
    /// Uses the same route template as the menu endpoints, so these actions sit under
    /// PlatformCoreServices/Inventory/Module/.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ModuleController : Controller {
        /// <summary>
        /// Posts a ModuleDTO in the body to .../Module/Create. A null DTO, including one from an
        /// unbindable body, becomes an InvalidRequest error.
        /// </summary>
        [HttpPost, ActionName("Create")]
        public string CreateModule([FromBody] ModuleDTO objModule) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IModuleBL objModuleBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                // A false return skips the whole block, and the response is built from null
                // content and a null error.
                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    // A true result paired with a non-null out exception is still treated as
                    // unauthenticated.
                    if(objException == null) {
                        if(objModule != null) {
                            objModuleBL = new ModuleBL();
                            // Create's result is serialized with Utilities.JsonSettings(), the
                            // same settings used by Update, Get and Delete.
                            Content = JsonConvert.SerializeObject(objModuleBL.Create(objModule), Utilities.JsonSettings());
                        } else {
                            objException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    } else {
                        // The exception from IsAuthenticated is discarded, and only the
                        // NotAuthenticatedUser message is reported.
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                // Clears Content so a failure after partial work cannot return data alongside the
                // error.
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }

        /// <summary>
        /// Same flow as CreateModule but calls ModuleBL.Update, and it is also reached with POST.
        /// </summary>
        [HttpPost, ActionName("Update")]
        public string UpdateModule([FromBody] ModuleDTO objModule) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IModuleBL objModuleBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        if(objModule != null) {
                            objModuleBL = new ModuleBL();
                            // Any exception from ModuleBL.Update or from serialization lands in
                            // the catch below.
                            Content = JsonConvert.SerializeObject(objModuleBL.Update(objModule), Utilities.JsonSettings());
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
        /// Takes no input. The local objModule starts null, so the guard below compares that
        /// initial value.
        /// </summary>
        [HttpGet, ActionName("List")]
        public string List() {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            ModuleDTO objModule = null;
            IModuleBL objModuleBL = null;

            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        if(objModule == null) {
                            objModuleBL = new ModuleBL();
                            // List output uses default Newtonsoft settings, not
                            // Utilities.JsonSettings().
                            Content = JsonConvert.SerializeObject(objModuleBL.List());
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
        /// Reads id from the query string. For .../Module/Get?id=7, ModuleBL.GetById(7) is
        /// serialized.
        /// </summary>
        [HttpGet, ActionName("Get")]
        public string GetById(int id) {
            string result = UserInfoConstants.Failure;
            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            ModuleDTO objModule = null;
            IModuleBL objModuleBL = null;

            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // For zero, negative or missing ids (missing binds to 0), InvalidRequest
                        // is raised and returned as an error.
                        if(id > 0) {
                            objModuleBL = new ModuleBL();
                            Content = JsonConvert.SerializeObject(
                                        objModuleBL.GetById(id)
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
        /// Answers HTTP DELETE with Id taken from the query string.
        /// </summary>
        [HttpDelete, ActionName("Delete")]
        public string Delete(int Id) {
            string result = UserInfoConstants.Failure;

            string Content = null;
            ErrorInfo objError = null;
            Exception objException = null;

            string headerToken = string.Empty;
            string sessionID = string.Empty;

            IModuleBL objModuleBL = null;
            try {
                headerToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionID = Convert.ToString(Request.Headers["SessionID"]);

                if(Utilities.IsAuthenticated(headerToken, sessionID, out objException) == true) {
                    if(objException == null) {
                        // With Id <= 0, no exception is created, so the response carries neither
                        // content nor an error.
                        if(Id > 0) {
                            objModuleBL = new ModuleBL();
                            Content = JsonConvert.SerializeObject(objModuleBL.Delete(Id), Utilities.JsonSettings());
                        }
                    } else {
                        objException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if(objException != null) {
                        throw objException;
                    }
                }
            } catch(Exception ex) {
                // GetErrorFromException converts whatever was thrown, including business-layer
                // exceptions, into the ErrorInfo passed to GetResult.
                Content = null;
                objError = Utilities.GetErrorFromException(ex);
            }
            // Send Output
            return Utilities.GetResult(Content, objError);
        }
    }
}

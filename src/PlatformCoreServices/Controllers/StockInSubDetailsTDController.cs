/*
 * Exposes the stock-in sub-detail operations as HTTP actions under
 * PlatformCoreServices/Inventory/StockInSubDetailsTD, covering create, update, list, get and
 * delete, each handled by StockInSubDetailsTDBL. Every action reads the X-Auth-Token and SessionID
 * headers and requires Utility.IsAuthenticated and then Utility.IsAuthorized to pass. It checks
 * its input, creates a business object for that request only, and serializes the result to JSON.
 * The JSON string, or an ErrorInfo built in the catch block, goes to Utility.GetResult, so actions
 * return a string instead of throwing.
 */
using System;
using CoreDomain;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Microsoft.AspNetCore.Mvc;
using static PlatformBaseLibrary.UserInfoConstants;
using Newtonsoft.Json;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// [controller] becomes StockInSubDetailsTD and [action] the ActionName value, so Create is
    /// reached at PlatformCoreServices/Inventory/StockInSubDetailsTD/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockInSubDetailsTDController : Controller
    {
        
        /// <summary>
        /// Takes the sub-detail DTO from the JSON body; a missing or unreadable body leaves it null
        /// and raises InvalidRequest, otherwise StockInSubDetailsTDBL.Create's result is
        /// serialized.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockInSubDetailsTD([FromBody] StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInSubDetailsTDBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // If either check returns false the block is skipped and GetResult receives null
                // output and null error; when both pass, _ex holds what IsAuthorized last wrote to
                // it.
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    // A true result that still came with an exception is treated as
                    // unauthenticated, and that exception is replaced by NotAuthenticatedUser.
                    if (_ex == null)
                    {
                        if (objStockInSubDetailsTD != null)
                        {
                            objBL = new StockInSubDetailsTDBL();
                            _strOut = JsonConvert.SerializeObject(objBL.Create(objStockInSubDetailsTD), Utility.JsonSettings());
                        }
                        else
                        {
                            _ex = new Exception(InvalidRequest);
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    // This single throw sends validation and authentication failures to the same
                    // catch as business-layer exceptions.
                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                // Clearing _strOut leaves GetResult with only the ErrorInfo that
                // GetErrorFromException built from the caught exception.
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(_strOut, _objErr);
        }

        /// <summary>
        /// Same flow as Create but calls StockInSubDetailsTDBL.Update; only a null body is rejected
        /// here.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockInSubDetailsTD([FromBody] StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInSubDetailsTDBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInSubDetailsTD != null)
                        {
                            objBL = new StockInSubDetailsTDBL();
                            _strOut = JsonConvert.SerializeObject(objBL.Update(objStockInSubDetailsTD), Utility.JsonSettings());
                        }
                        else
                        {
                            _ex = new Exception(InvalidRequest);
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(_strOut, _objErr);
        }

        

        /// <summary>
        /// Takes no arguments, so there is no paging or filtering at this level; the response is
        /// whatever StockInSubDetailsTDBL.List produces.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public string List()
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInSubDetailsTDDTO objStockInSubDetailsTD = null;
            IStockInSubDetailsTDBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInSubDetailsTD == null)
                        {
                            objBL = new StockInSubDetailsTDBL();
                            // Unlike the other actions, this call uses Json.NET's default settings
                            // instead of Utility.JsonSettings(), so anything those settings change
                            // does not apply to this output.
                            _strOut = JsonConvert.SerializeObject(objBL.List());
                        }
                        else
                        {
                            _ex = new Exception(InvalidRequest);
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(_strOut, _objErr);
        }

        /// <summary>
        /// The id binds from the query string; an omitted id binds as 0 and, like any non-positive
        /// value, raises InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public string GetById(int id)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInSubDetailsTDDTO objStockInSubDetailsTD = null;
            IStockInSubDetailsTDBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (id > 0)
                        {
                            objBL = new StockInSubDetailsTDBL();
                            _strOut = JsonConvert.SerializeObject(objBL.GetById(id), Utility.JsonSettings());
                        }
                        else
                        {
                            _ex = new Exception(InvalidRequest);
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(_strOut, _objErr);
        }

        /// <summary>
        /// Served only for HTTP DELETE, with Id from the query string.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public string Delete(int Id)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInSubDetailsTDBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        // There is no else branch, so an Id of 0 or below skips the business call
                        // without an error, and GetResult receives null output and null error.
                        if (Id > 0)
                        {
                            objBL = new StockInSubDetailsTDBL();
                            _strOut = JsonConvert.SerializeObject(objBL.Delete(Id), Utility.JsonSettings());
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(_strOut, _objErr);
        }
    }
}

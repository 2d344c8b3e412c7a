/*
 * Exposes the stock-in master operations as HTTP actions under
 * PlatformCoreServices/Inventory/StockInMasterTM, covering create, update, paged listing, lookups,
 * delete, status change and two approval updates, each handled by StockInMasterTMBL. Every action
 * runs the same steps. It reads the X-Auth-Token and SessionID headers and requires
 * Utility.IsAuthenticated and then Utility.IsAuthorized to pass. It then checks its input, creates
 * a fresh business object for that request, and serializes the result with Utility.JsonSettings().
 * Failures are raised as exceptions and turned into an ErrorInfo in the catch block, so each
 * action returns the string from Utility.GetResult instead of throwing. Nothing is kept on the
 * controller between requests.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using Microsoft.AspNetCore.Mvc;
using static PlatformBaseLibrary.UserInfoConstants;
using Newtonsoft.Json;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// [controller] becomes StockInMasterTM and [action] becomes each ActionName value, so Create
    /// is reached at PlatformCoreServices/Inventory/StockInMasterTM/Create; the C# method names do
    /// not appear in any URL.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class StockInMasterTMController : Controller
    {
       
        /// <summary>
        /// Takes the stock-in master DTO from the JSON body and returns the JSON of
        /// StockInMasterTMBL.Create's result through Utility.GetResult; a missing or unreadable
        /// body leaves the parameter null and ends in an InvalidRequest error.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public string CreateStockInMasterTM([FromBody] StockInMasterTMDTO objStockInMasterTM)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

            try
            {
                // A missing header becomes an empty string and a repeated one becomes its values
                // joined by commas; either form goes to the Utility checks unchanged.
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                // Because && short-circuits, authorization is only checked after authentication
                // succeeds, and since each call writes its out argument, _ex holds what the last
                // executed check set. If either check returns false the block is skipped, nothing
                // is thrown, and GetResult below receives null output and null error.
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    // Both checks returned true but one still reported an exception; the else
                    // branch replaces it with a NotAuthenticatedUser exception, so the caller sees
                    // that fixed message rather than the reported one.
                    if (_ex == null)
                    {
                        if (objStockInMasterTM != null)
                        {
                            objBL = new StockInMasterTMBL();
                            // Serialization runs inside the try, so an exception from the
                            // serializer is reported through the catch exactly like a
                            // business-layer failure.
                            _strOut = JsonConvert.SerializeObject(objBL.Create(objStockInMasterTM), Utility.JsonSettings());
                        }
                        else
                        {
                            // InvalidRequest comes from UserInfoConstants through the static
                            // using; raising it as an exception sends it down the same catch path
                            // as every other failure.
                            _ex = new Exception(InvalidRequest);
                        }
                    }
                    else
                    {
                        _ex = new Exception(NotAuthenticatedUser);
                    }

                    // Validation and authentication problems are funnelled through this single
                    // throw, which leaves the catch block as the only place that builds an
                    // ErrorInfo.
                    if (_ex != null)
                        throw _ex;
                }
            }
            catch (Exception ex)
            {
                // Clearing _strOut means GetResult only sees the error; GetErrorFromException
                // converts any exception, whether from the checks, the business layer or
                // serialization.
                _strOut = null;
                _objErr = Utility.GetErrorFromException(ex);
            }

            // On success _strOut holds the JSON and _objErr is null; after any caught exception
            // _strOut is null and _objErr carries the converted error.
            return Utility.GetResult(_strOut, _objErr);
        }

        /// <summary>
        /// Same flow as Create but calls StockInMasterTMBL.Update; only null is rejected here, and
        /// the DTO's contents, including which record it refers to, go to the business layer as
        /// received.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public string UpdateStockInMasterTM([FromBody] StockInMasterTMDTO objStockInMasterTM)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInMasterTM != null)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(objBL.Update(objStockInMasterTM), Utility.JsonSettings());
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
        /// The slashes in this action name become literal path segments, so the URL is
        /// PlatformCoreServices/Inventory/StockInMasterTM/List/StartDate/EndDate/DocType/PageNum/PageSize
        /// with no placeholders, and every argument binds from the query string. For example
        /// ?pageNum=2&amp;pageSize=25&amp;Flag=1 fills those three, while an omitted int binds as 0
        /// and an omitted string as null.
        /// </summary>
        [HttpGet]
        [ActionName("List/StartDate/EndDate/DocType/PageNum/PageSize")]
        public string List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInMasterTMDTO objStockInMasterTM = null;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInMasterTM == null)
                        {
                            objBL = new StockInMasterTMBL();
                            // All fifteen arguments are passed to StockInMasterTMBL.List in
                            // declaration order without any check, so the date strings, paging
                            // values, Flag, SearchOption and the four column name/value pairs are
                            // interpreted only in the business layer.
                            _strOut = JsonConvert.SerializeObject(objBL.List(startDate, endDate, DocType, pageNum, pageSize, columnName, columnValue, columnName1, columnValue1, columnName2, columnValue2, columnName3, columnValue3, Flag, SearchOption), Utility.JsonSettings());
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
        /// Id binds from the query string and is handed to GetListByPIId unchecked, so 0 or a
        /// negative value reaches the business layer instead of producing InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("GetListByPIId")]
        public string GetListByPIId(int Id)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInMasterTMDTO objStockInMasterTM = null;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInMasterTM == null)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(objBL.GetListByPIId(Id), Utility.JsonSettings());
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
        /// The id comes from the query string; an omitted id binds as 0 and, like any non-positive
        /// value, raises InvalidRequest before the business layer is called.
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
            StockInMasterTMDTO objStockInMasterTM = null;
            IStockInMasterTMBL objBL = null;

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
                            objBL = new StockInMasterTMBL();
                            // Whatever GetById returns is serialized as is; a null result becomes
                            // the JSON text null rather than an error.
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
        /// Served only for HTTP DELETE, with Id taken from the query string.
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
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        // There is no else branch here, so an Id of 0 or below skips the business
                        // call without setting _ex, and GetResult receives null output and null
                        // error.
                        if (Id > 0)
                        {
                            objBL = new StockInMasterTMBL();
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

        /// <summary>
        /// Served for HTTP PUT with Id and Status bound from the query string or form fields rather
        /// than a body; Status is passed through as given, null included.
        /// </summary>
        [HttpPut]
        [ActionName("StockInStatusChanged")]
        public string StockInStatusChanged(int Id, string Status)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        // As in Delete, a non-positive Id sets no exception, leaving both _strOut
                        // and _objErr null.
                        if (Id > 0)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(objBL.StockInStatusChanged(Id, Status), Utility.JsonSettings());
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
        /// Looks a record up through the business layer's GetByStockInIdCustom method; a positive
        /// id is required, otherwise InvalidRequest is raised.
        /// </summary>
        [HttpGet]
        [ActionName("GetByStockInId")]
        public string GetByStockInId(int id)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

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
                            _strOut = JsonConvert.SerializeObject(new StockInMasterTMBL().GetByStockInIdCustom(id), Utility.JsonSettings());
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
        /// Only Code is validated, and only for null; DocType and StoreId go to ListByStockInCode
        /// unchecked, with an omitted StoreId bound as 0.
        /// </summary>
        [HttpGet]
        [ActionName("ListByStockInCode")]
        public string ListByStockInCode(string Code,string DocType, int StoreId)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInMasterTMDTO objStockInMasterTM = null;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (Code != null)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(new StockInMasterTMBL().ListByStockInCode(Code,DocType, StoreId), Utility.JsonSettings());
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
        /// Neither argument is validated: a missing Doctype reaches GetListByDocType as null and a
        /// missing StoreId as 0.
        /// </summary>
        [HttpGet]
        [ActionName("GetListByDocType")]
        public string GetListByDocType(string Doctype,int StoreId)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            StockInMasterTMDTO objStockInMasterTM = null;
            List<StoreMASDTO> getbyidLst = null;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (objStockInMasterTM == null)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(new StockInMasterTMBL().GetListByDocType(Doctype, StoreId), Utility.JsonSettings());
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
        /// Although this is a POST, both ints bind from the query string or form fields, not a JSON
        /// body. EntityTransactionId must be positive, or InvalidRequest is raised.
        /// </summary>
        [HttpPost]
        [ActionName("UpdateApprovalStatus")]
        public string UpdateApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (EntityTransactionId > 0)
                        {
                            objBL = new StockInMasterTMBL();
                            // IsApproved may be any int; which values mean approval is decided
                            // inside StockInMasterTMBL.UpdateApprovalStatus.
                            _strOut = JsonConvert.SerializeObject(objBL.UpdateApprovalStatus(EntityTransactionId, IsApproved), Utility.JsonSettings());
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
        /// Validation and binding match UpdateApprovalStatus; the only difference is that the
        /// business call is UpdateStockInDetailApprovalStatus.
        /// </summary>
        [HttpPost]
        [ActionName("UpdateStockInDetailApprovalStatus")]
        public string UpdateStockInDetailApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            string _result = Failure;
            string _strOut = null;
            ErrorInfo _objErr = null;
            Exception _ex = null;
            string _strXAuthToken = string.Empty;
            string _strSessionId = string.Empty;
            IStockInMasterTMBL objBL = null;

            try
            {
                _strXAuthToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(_strXAuthToken, _strSessionId, out _ex) && Utility.IsAuthorized(_strXAuthToken, _strSessionId, out _ex))
                {
                    if (_ex == null)
                    {
                        if (EntityTransactionId > 0)
                        {
                            objBL = new StockInMasterTMBL();
                            _strOut = JsonConvert.SerializeObject(objBL.UpdateStockInDetailApprovalStatus(EntityTransactionId, IsApproved), Utility.JsonSettings());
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
    }
}

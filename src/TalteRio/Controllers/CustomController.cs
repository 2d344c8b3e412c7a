/*
 * Exposes GET endpoints that return storage-location data (store, room, row, rack, box) and
 * StockWOTransTM item data, each as a JSON envelope string. Every action follows the same path:
 * read the X-Auth-Token and SessionID headers, run Utility.IsAuthenticated and then
 * Utility.IsAuthorized, check the id argument, call a freshly created business-layer object,
 * serialize its result with Newtonsoft.Json using Utility.JsonSettings(), and pass data or error
 * to Utility.GetResult. Any failure on that path is thrown as an exception, caught in the same
 * action and turned into an ErrorInfo by Utility.GetErrorFromException. No state is kept between
 * requests or shared between actions.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using PlatformCoreServices;
using System.Data.Common;

namespace TalteRio.Controllers
{
    /// <summary>
    /// The [controller] token becomes "Custom" and [action] takes each ActionName, so the first
    /// action is reached at GET PlatformCoreServices/Inventory/Custom/GetRackByStoreId?id=5; under
    /// [ApiController] the simple-typed parameters bind from the query string.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    [ApiController]
    public class CustomController : ControllerBase
    {
        #region "Get"

        #region GetRackByStoreId
        /// <summary>
        /// Returns the racks of one store, serialized inside the GetResult envelope. A non-positive
        /// id is rejected before the business layer is called, and a request whose headers fail
        /// either check gets neither data nor an error.
        /// </summary>
        [HttpGet]
        [ActionName("GetRackByStoreId")]
        public string GetRackByStoreId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            // Stays null unless the catch block fills it, so a successful call passes a null error
            // to GetResult.
            ErrorInfo objError = null;
            // Carries the exception reported through the out parameters of the authentication and
            // authorization checks, and later any validation failure, until it is thrown.
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RackMASDTO objDTO = null;
            IRackMASBL objBL = null;

            try
            {
                // Convert.ToString on the header's StringValues gives an empty string when the
                // header is absent and a comma-joined string when it is sent more than once.
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                // The && short-circuits: IsAuthorized runs only after IsAuthenticated returns
                // true, and its out argument overwrites whatever objEx the first call set. If
                // either returns false the block is skipped, nothing is thrown, and GetResult
                // receives null data and a null error.
                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    // Both checks can return true yet still report an exception through objEx;
                    // that case is replaced by a NotAuthenticatedUser exception in the else branch
                    // below.
                    if (objEx == null)
                    {
                        // Only positive ids reach the business layer; id=0 or id=-3 produces an
                        // InvalidRequest exception instead.
                        if (id > 0)
                        {
                            objBL = new RackMASBL();
                            // Serializing with the shared Utility.JsonSettings() gives every
                            // action in this controller the same JSON formatting.
                            strData = JsonConvert.SerializeObject(new RackMASBL().GetRackByStoreId(id), Utility.JsonSettings());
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

                    // Throwing here sends validation and authentication failures through the same
                    // catch block as business-layer errors, so there is one error path.
                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception e)
            {
                // Clearing strData means a failed call hands GetResult an error and no data.
                strData = null;
                // The exception, whether raised above, in the business layer or in the serializer,
                // becomes the ErrorInfo passed to GetResult.
                objError = Utility.GetErrorFromException(e);
            }
            // Because the action returns string, ASP.NET Core writes the envelope as plain text
            // and clients parse the JSON themselves.
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region ListRoomMASByStoreMASId
        /// <summary>
        /// Lists the rooms of one store for a date window and page. This action checks only Id;
        /// startDate, endDate, pageNum and pageSize go to RoomMASBL.ListRoomMASByStoreMASId
        /// unchanged.
        /// </summary>
        [HttpGet]
        [ActionName("ListRoomMASByStoreMASId")]
        public string ListRoomMASByStoreMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RoomMASDTO objDTO = null;
            IRoomMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                // Same two-step header check as every action here: a false result from either call
                // returns an empty envelope rather than an error.
                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Id alone decides validity, so Id=4 with pageSize=0 still reaches the
                        // business layer, while Id=0 is refused whatever the paging values.
                        if (Id > 0)
                        {
                            objBL = new RoomMASBL();
                            // The page returned by the business layer is serialized as a whole;
                            // its shape is whatever ListRoomMASByStoreMASId returns.
                            strData = JsonConvert.SerializeObject(objBL.ListRoomMASByStoreMASId(Id, startDate, endDate, pageNum, pageSize), Utility.JsonSettings());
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
            catch (Exception e)
            {
                // Any partial result is dropped so the envelope carries only the error.
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region RoomMASListByStoreId
        /// <summary>
        /// Returns the rooms for a store id with no date or paging arguments, through
        /// RoomMASBL.RoomMASListByStoreId.
        /// </summary>
        [HttpGet]
        [ActionName("RoomMASListByStoreId")]
        public string RoomMASListByStoreId(int Id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RoomMASDTO objDTO = null;
            IRoomMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Id=0 or a negative Id is rejected here with InvalidRequest before any
                        // room lookup.
                        if (Id > 0)
                        {
                            objBL = new RoomMASBL();
                            strData = JsonConvert.SerializeObject(new RoomMASBL().RoomMASListByStoreId(Id), Utility.JsonSettings());
                        }
                        else
                        {
                            objEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        // Reached only when both checks returned true but one of them still set
                        // objEx.
                        objEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (objEx != null)
                    {
                        throw objEx;
                    }
                }
            }
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // The envelope holds either the serialized room list or the error, never both.
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region ListRowMASByRoomMASId
        /// <summary>
        /// Lists the rows of one room for a date window and page, handing startDate, endDate,
        /// pageNum and pageSize straight to RowMASBL.ListRowMASByRoomMASId.
        /// </summary>
        [HttpGet]
        [ActionName("ListRowMASByRoomMASId")]
        public string ListRowMASByRoomMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RowMASDTO objDTO = null;
            IRowMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Only Id is validated here; an endDate earlier than startDate, or a
                        // negative pageNum, passes through unchanged.
                        if (Id > 0)
                        {
                            objBL = new RowMASBL();
                            strData = JsonConvert.SerializeObject(objBL.ListRowMASByRoomMASId(Id, startDate, endDate, pageNum, pageSize), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // Converts the thrown exception, including an InvalidRequest from a non-positive
                // Id, into the returned ErrorInfo.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region RowMASListByRoomId
        /// <summary>
        /// Returns rows for a room id with no date or paging arguments, through
        /// RowMASBL.RowMASListByRoomId.
        /// </summary>
        [HttpGet]
        [ActionName("RowMASListByRoomId")]
        public string RowMASListByRoomId(int Id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RowMASDTO objDTO = null;
            IRowMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                // If authentication succeeds but authorization fails, the block is skipped and
                // whatever exception either call reported is discarded.
                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Id must be positive, for example Id=7 proceeds and Id=0 raises
                        // InvalidRequest.
                        if (Id > 0)
                        {
                            objBL = new RowMASBL();
                            strData = JsonConvert.SerializeObject(new RowMASBL().RowMASListByRoomId(Id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Returns the serialized row list, or an error envelope if validation or the lookup
            // threw.
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region GetStoreByStoreId
        /// <summary>
        /// Returns what StoreMASBL.GetStoreByStoreId yields for a positive store id, serialized as
        /// JSON.
        /// </summary>
        [HttpGet]
        [ActionName("GetStoreByStoreId")]
        public string GetStoreByStoreId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StoreMASDTO objDTO = null;
            IStoreMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // A non-positive id never reaches StoreMASBL; it becomes an InvalidRequest
                        // error instead.
                        if (id > 0)
                        {
                            objBL = new StoreMASBL();
                            strData = JsonConvert.SerializeObject(new StoreMASBL().GetStoreByStoreId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // Store lookup failures and validation failures end up in the same ErrorInfo form.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region ListStockWOTransTMByToStoreId

        /// <summary>
        /// Lists StockWOTransTM data by ToStoreId, passing flag, status and DocType to
        /// StockWOTransTMBL alongside the id.
        /// </summary>
        [HttpGet]
        [ActionName("ListStockWOTransTMByToStoreId")]
        public string ListStockWOTransTMByToStoreId(int id, string? flag, string? status, string DocType)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockWOTransTMDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Only id takes part in the check; id=3 with an empty status still
                        // proceeds, id=0 is refused whatever the other arguments hold.
                        if (id > 0)
                        {
                            objBL = new StockWOTransTMBL();
                            // All four arguments are forwarded in the same order the action
                            // received them.
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().ListStockWOTransTMByToStoreId(id, flag, status, DocType), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Returns the serialized list, or the error converted in the catch block.
            return Utility.GetResult(strData, objError);

        }
        #endregion

        #region GetRequestItems

        /// <summary>
        /// Looks up requested items for a string id through StockWOTransTMBL.GetRequestItemsCustom.
        /// </summary>
        [HttpGet]
        [ActionName("GetRequestItems")]
        public string GetRequestItems(string id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockRequestedItemsDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // The string id only has to be non-null and non-empty: "" is rejected, but
                        // " " (a single space) passes on to the business layer.
                        if (id != null && id != "")
                        {
                            objBL = new StockWOTransTMBL();
                            // The result is serialized as a whole with the controller's shared
                            // JSON settings.
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().GetRequestItemsCustom(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // Both the InvalidRequest for a null or empty id and business-layer exceptions are
                // converted here.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion
        #region GetItemsByRequstId

        /// <summary>
        /// Same string-id contract as GetRequestItems, but the items come from
        /// StockWOTransTMBL.CustomGetItemsByRequstId.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemsByRequstId")]
        public string GetItemsByRequstId(string id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockRequestedItemsDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Rejects null and "", so a request without a usable id fails with
                        // InvalidRequest before any lookup.
                        if (id != null && id != "")
                        {
                            objBL = new StockWOTransTMBL();
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().CustomGetItemsByRequstId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // The returned ErrorInfo is the only output when validation or the lookup fails.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion
        #region GetItemsByRequstIdForPIPR

        /// <summary>
        /// Variant of GetItemsByRequstId that calls
        /// StockWOTransTMBL.CustomGetItemsByRequstIdForPIPR; validation and error handling are the
        /// same.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemsByRequstIdForPIPR")]
        public string GetItemsByRequstIdForPIPR(string id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockRequestedItemsDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // A null or empty id stops here; any other string, including whitespace,
                        // is forwarded.
                        if (id != null && id != "")
                        {
                            objBL = new StockWOTransTMBL();
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().CustomGetItemsByRequstIdForPIPR(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Either the serialized items or the error is returned, through the same GetResult
            // call as the other actions.
            return Utility.GetResult(strData, objError);
        }
        #endregion
        #region GetPIItems

        /// <summary>
        /// Takes an int id, unlike the neighbouring string-keyed item lookups, so it validates with
        /// id &gt; 0 and calls StockWOTransTMBL.GetPIItems.
        /// </summary>
        [HttpGet]
        [ActionName("GetPIItems")]
        public string GetPIItems(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockRequestedItemsDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // For example id=12 reaches GetPIItems, while id=0 yields InvalidRequest.
                        if (id > 0)
                        {
                            objBL = new StockWOTransTMBL();
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().GetPIItems(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // Converts any exception from GetPIItems or from validation into the returned
                // ErrorInfo.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion


        #region ProvisioinalRack
        #region GetRackByRoomId
        /// <summary>
        /// Returns racks for a room id through RackMASBL.GetRackByRoomId, with the same header, id
        /// and error handling as the rest of the controller.
        /// </summary>
        [HttpGet]
        [ActionName("GetRackByRoomId")]
        public string GetRackByRoomId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RackMASDTO objDTO = null;
            IRackMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // A positive room id is required; a non-positive one becomes
                        // InvalidRequest.
                        if (id > 0)
                        {
                            objBL = new RackMASBL();
                            strData = JsonConvert.SerializeObject(new RackMASBL().GetRackByRoomId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Returns the serialized racks or the converted error.
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region GetRowByRackId
        /// <summary>
        /// Returns rows for a rack id.
        /// </summary>
        [HttpGet]
        [ActionName("GetRowByRackId")]
        public string GetRowByRackId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RackMASDTO objDTO = null;
            IRackMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Rows for the rack come from RowMASBL.GetRowByRackId; only a positive id
                        // gets that far.
                        if (id > 0)
                        {
                            objBL = new RackMASBL();
                            strData = JsonConvert.SerializeObject(new RowMASBL().GetRowByRackId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // The envelope carries either the serialized rows or the error from the catch block.
            return Utility.GetResult(strData, objError);
        }
        #endregion

        #region GetBoxByRowId
        /// <summary>
        /// Returns boxes for a row id through RowMASBL.GetBoxByRowId.
        /// </summary>
        [HttpGet]
        [ActionName("GetBoxByRowId")]
        public string GetBoxByRowId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            RackMASDTO objDTO = null;
            IRackMASBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // Row id 0 or below ends in InvalidRequest without calling GetBoxByRowId.
                        if (id > 0)
                        {
                            objBL = new RackMASBL();
                            strData = JsonConvert.SerializeObject(new RowMASBL().GetBoxByRowId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Returns the serialized boxes or the converted error.
            return Utility.GetResult(strData, objError);
        }
        #endregion
        #endregion
        #endregion
        #region STOREPOSTING
        #region ListStockWOTransTMCustom
        /// <summary>
        /// Takes no arguments and has no id to validate; after the header checks it serializes
        /// whatever StockWOTransTMBL.ListStockWOTransTMCustom returns.
        /// </summary>
        [HttpGet]
        [ActionName("ListStockWOTransTMCustom")]
        public string ListStockWOTransTMCustom()
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockWOTransTMDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                // An authentication or authorization failure here also ends in an envelope with
                // neither data nor error, as in the id-based actions.
                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        if (objDTO == null)
                        {
                            objBL = new StockWOTransTMBL();
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().ListStockWOTransTMCustom(), Utility.JsonSettings());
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
            catch (Exception e)
            {
                strData = null;
                // Exceptions from the list call are converted the same way as in every other
                // action.
                objError = Utility.GetErrorFromException(e);
            }
            return Utility.GetResult(strData, objError);
        }
        #endregion
        #region GetByStockWOTransId
        /// <summary>
        /// Returns what StockWOTransTMBL.GetByStockWOTransId yields for a positive id.
        /// </summary>
        [HttpGet]
        [ActionName("GetByStockWOTransId")]
        public string GetByStockWOTransId(int id)
        {
            string strResult = UserInfoConstants.Failure;
            string strData = null;
            ErrorInfo objError = null;
            Exception objEx = null;
            string _strSessionid = string.Empty;
            string _strAuthtoken = string.Empty;
            StockWOTransTMDTO objDTO = null;
            IStockWOTransTMBL objBL = null;

            try
            {
                _strAuthtoken = System.Convert.ToString(Request.Headers["X-Auth-Token"]);
                _strSessionid = System.Convert.ToString(Request.Headers["SessionID"]);

                if (Utility.IsAuthenticated(_strAuthtoken, _strSessionid, out objEx) && Utility.IsAuthorized(_strAuthtoken, _strSessionid, out objEx))
                {
                    if (objEx == null)
                    {
                        // For example id=25 is looked up, while id=0 or a negative value is
                        // refused with InvalidRequest.
                        if (id > 0)
                        {
                            objBL = new StockWOTransTMBL();
                            strData = JsonConvert.SerializeObject(new StockWOTransTMBL().GetByStockWOTransId(id), Utility.JsonSettings());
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
            catch (Exception e)
            {
                // Drops any data so that only the error travels back.
                strData = null;
                objError = Utility.GetErrorFromException(e);
            }
            // Returns the serialized result or the error envelope built by GetResult.
            return Utility.GetResult(strData, objError);
        }

        #endregion
        #endregion
    }
}

/*
 * Exposes item-master operations over HTTP, with each action guarding one call into ItemMASBL
 * behind the same header check and error envelope. Every action reads the X-Auth-Token and
 * SessionID headers, asks Utility.IsAuthenticated and then Utility.IsAuthorized, checks its own
 * inputs, and only then builds an ItemMASBL and serializes its return value to JSON with Json.NET.
 * Any exception raised on that path is caught and turned into an ErrorInfo by
 * Utility.GetErrorFromException, including the ones an action throws itself for bad input or a
 * reported auth error. The JSON text and the error are handed together to Utility.GetResult, whose
 * string is what the client receives. The actions share no state, and each request creates its own
 * business object.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// The [controller] token becomes "ItemMAS" (the class name minus the Controller suffix), and
    /// [action] takes the ActionName attribute rather than the method name. So CreateItemMAS
    /// answers POST PlatformCoreServices/Inventory/ItemMAS/Create, and GetById answers GET
    /// PlatformCoreServices/Inventory/ItemMAS/Get?id=5.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public  class ItemMASController:Controller
    {
        /// <summary>
        /// Creates one item from the JSON body by calling ItemMASBL.CreateCustom and returns its
        /// serialized result. The nested checks here repeat in the other actions in the same order:
        /// authentication, then authorization, then the exception reported by those checks, then
        /// the request input. The business layer runs only when all of them pass.
        /// </summary>
        [HttpPost]
        [ActionName("Create")]
        public  string CreateItemMAS([FromBody] ItemMASDTO objItemMAS)
        {
            var userInfoKey = UserInfoConstants.Failure;
            // strRetVal holds the serialized JSON and httpError holds the converted failure. Both
            // start null, and the catch clears strRetVal before setting httpError, so the two are
            // never both set.
            string strRetVal = null;
            ErrorInfo httpError = null;
            // authException is both the out slot for the two Utility checks and the holder for
            // errors this action raises itself. Whatever it contains after the checks decides
            // whether the action throws.
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                // The token and session id come from request headers, not from the body or query
                // string, so a caller must send both on every request. Convert.ToString flattens
                // the header's StringValues into one string.
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                // If IsAuthenticated returns false, the whole body is skipped and nothing is
                // thrown here. strRetVal and httpError both stay null when they reach GetResult.
                // The same holds when IsAuthorized returns false.
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    // IsAuthorized runs only after authentication passes. Because authException is
                    // an out argument, it overwrites whatever IsAuthenticated left in that
                    // variable.
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        // A true result from IsAuthorized can still come with a non-null
                        // exception. That case goes to the else branch, where it is replaced with
                        // a NotAuthenticatedUser exception before being thrown.
                        if (authException == null)
                        {
                            // The body binds to null when the request carries no usable JSON. That
                            // case is reported as InvalidRequest instead of being passed to the
                            // business layer.
                            if (objItemMAS != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                // CreateCustom's return value, whatever its type, is serialized
                                // with Utility.JsonSettings() and becomes the success payload.
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().CreateCustom(objItemMAS), Utility.JsonSettings());
                            }
                            else
                            {
                                // Raising the validation failure as an exception routes it through
                                // the same catch block as auth errors. A bad request and a
                                // rejected token therefore reach the client in the same ErrorInfo
                                // shape.
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            // Reached when IsAuthorized returned true yet reported an exception.
                            // That reported exception is replaced, so its own message never
                            // reaches GetErrorFromException.
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        // This one check throws both the InvalidRequest and NotAuthenticatedUser
                        // exceptions built above. It sits inside the IsAuthorized branch, so it is
                        // skipped when either Utility check returns false.
                        if (authException != null)
                        {
                            // Throwing here instead of returning sends every failure through
                            // GetErrorFromException below. On success authException is null, and
                            // execution falls through to the return.
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing strRetVal keeps the response from carrying both a payload and an error.
                strRetVal = null;
                // Any exception type lands here, including ones thrown inside ItemMASBL or by
                // Json.NET, and is reduced to an ErrorInfo for the response.
                httpError = Utility.GetErrorFromException(ex);
            }
            // GetResult combines the payload and the error into the string the client receives.
            // Because the action returns string, MVC writes that text as the body without
            // serializing it again.
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Follows the same guard sequence as Create, but the body is a JSON array of items, passed
        /// as one list to ItemMASBL.CreateHMSItemMAS.
        /// </summary>
        [HttpPost]
        [ActionName("CreateHMSItemMAS")]
        public  string CreateHMSItemMAS([FromBody] List<ItemMASDTO> objItemMAS)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only a null list is rejected. An empty array "[]" binds to an empty
                            // list and still reaches the business layer.
                            if (objItemMAS != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().CreateHMSItemMAS(objItemMAS), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Applies changes from the JSON body through ItemMASBL.UpdateCustom. Validation only
        /// requires a non-null body, so which item is changed depends on fields inside the DTO that
        /// this action does not inspect.
        /// </summary>
        [HttpPost]
        [ActionName("Update")]
        public  string UpdateItemMAS([FromBody] ItemMASDTO objItemMAS)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            if (objItemMAS != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().UpdateCustom(objItemMAS), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Returns the item list from ItemMASBL.ListCustom. It takes no parameters, so after the
        /// header checks the only failure sources are the business call and serialization.
        /// </summary>
        [HttpGet]
        [ActionName("List")]
        public  string List()
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            if (_ItemMASDTO == null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                // Unlike the other actions, this call passes no settings object.
                                // The list is therefore serialized with Json.NET's default
                                // settings instead of Utility.JsonSettings(), and its formatting
                                // can differ from the controller's other responses.
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().ListCustom());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Looks up a single item by the id from the request, e.g. ItemMAS/Get?id=12. A missing or
        /// non-numeric id binds to 0 and is rejected below.
        /// </summary>
        [HttpGet]
        [ActionName("Get")]
        public  string GetById(int id)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Zero and negative ids both fail this check, so only ids of 1 or more
                            // reach the business layer.
                            if (id > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                // This action calls GetById on the IItemMASBL-typed variable
                                // assigned just above rather than on a second new ItemMASBL, as
                                // GetItemInStoreById also does.
                                strRetVal = JsonConvert.SerializeObject(_IItemMASBL.GetById(id), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Fetches one item's data within one store via ItemMASBL.GetItemInStoreById, taking both
        /// ids from the request.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemInStoreById")]
        public  string GetItemInStoreById(int ItemId, int StoreId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Both ids must be positive. For example, ItemId=4&StoreId=2 passes,
                            // while ItemId=4 with StoreId omitted binds StoreId to 0 and yields
                            // InvalidRequest.
                            if (ItemId > 0 && StoreId > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(_IItemMASBL.GetItemInStoreById(ItemId, StoreId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Searches items for a pair of stores through ItemMASBL.GetItemByStoreId. The second
        /// store, the name text, Type and SupplierId are forwarded unchanged.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemByStoreId")]
        public string GetItemByStoreId(int FromStoreId,int ToStoreId, string ItemName,int Type,int SupplierId )
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only FromStoreId is validated. ToStoreId, Type and SupplierId may be
                            // 0 and ItemName may be null; e.g. FromStoreId=3 alone passes, with
                            // the other four at their defaults.
                            if (FromStoreId > 0 )
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetItemByStoreId(FromStoreId,ToStoreId,ItemName,Type, SupplierId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Lists items for one store by integer id. A StoreId of 0 or below, including an omitted
        /// one, is reported as InvalidRequest.
        /// </summary>
        [HttpGet]
        [ActionName("ListItemByStoreId")]
        public  string ListItemByStoreId(int StoreId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            if (StoreId > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                // The business result for the store is serialized as-is; an empty
                                // result is still a success payload, not an error.
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().ListItemByStoreId(StoreId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Variant of ListItemByStoreId that takes the store id as a string and hands it to
        /// ItemMASBL.ListCustomByStoreId without parsing it here.
        /// </summary>
        [HttpGet]
        [ActionName("ListCustomByStoreId")]
        public string ListCustomByStoreId(string StoreId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Null and empty strings are rejected, but text such as "abc" passes,
                            // and its handling is left to the business layer.
                            if (StoreId != "" && StoreId != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().ListCustomByStoreId(StoreId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Fetches item detail with ItemMASBL.GetByItemId, passing all six request values.
        /// BarCodeNo is bound as an int, so a value that does not parse as an int arrives as 0.
        /// </summary>
        [HttpGet]
        [ActionName("GetByItemId")]
        public  string GetByItemId(int ItemId,int StoreId,int BarCodeNo,int BrandId,int ModelNumberId,int SizeId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only StoreId is checked. ItemId, BarCodeNo, BrandId, ModelNumberId
                            // and SizeId may each be 0; e.g. StoreId=1 with nothing else reaches
                            // the business layer with five zeros.
                            if (StoreId > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetByItemId(ItemId,StoreId,BarCodeNo,BrandId,ModelNumberId,SizeId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Reads stock details for an item in a store through ItemMASBL.GetItemStockDetails. ItemId
        /// and BarCodeNo arrive as strings here, unlike GetByItemId, where they are ints.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemStockDetails")]
        public string GetItemStockDetails(string ItemId, string  BarCodeNo, int StoreId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only a missing ItemId is rejected. BarCodeNo and StoreId are not
                            // checked, so StoreId may be 0 and BarCodeNo may be null.
                            if (ItemId != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetItemStockDetails(ItemId, BarCodeNo, StoreId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Removes an item through ItemMASBL.DeleteCustom, answering the HTTP DELETE verb. Id is
        /// bound from the route values or the query string.
        /// </summary>
        [HttpDelete]
        [ActionName("Delete")]
        public  string Delete(int Id)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // This check has no else branch. An Id of 0 or less sets no exception
                            // and calls nothing, so GetResult receives a null payload and a null
                            // error.
                            if (Id > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().DeleteCustom(Id), Utility.JsonSettings());
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Sets an item's active flag through ItemMASBL.Active, answering HTTP PUT. Status is a
        /// bool, so an omitted value binds to false and false is passed on.
        /// </summary>
        [HttpPut]
        [ActionName("Active")]
        public  string Active(int Id, bool Status)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // As in Delete, a non-positive Id is not reported as an error; the
                            // action returns with both the payload and the error null.
                            if (Id > 0 )
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().Active(Id,Status), Utility.JsonSettings());
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Although its name reads like a query, this action answers POST because it takes a JSON
        /// array of items in the body. It passes that list to ItemMASBL.GetBarCodeNoByItemId.
        /// </summary>
        [HttpPost]
        [ActionName("GetBarCodeNoByItemId")]
        public  string GetBarCodeNoByItemId([FromBody] List<ItemMASDTO> objItemMAS)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only a null list is rejected; an empty array still goes to the
                            // business layer.
                            if (objItemMAS != null )
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetBarCodeNoByItemId(objItemMAS), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Checks an item against a date range via ItemMASBL.CheckItemAvailability. FromDate and
        /// ToDate are passed as raw strings, so their format and order are not checked here.
        /// </summary>
        [HttpGet]
        [ActionName("CheckItemAvailability")]
        public  string CheckItemAvailability(int ItemId, string FromDate,string ToDate)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        // This action has no input check between the auth exception test and the
                        // business call. An ItemId of 0 and null dates are forwarded as they are.
                        if (authException == null)
                        {
                            _IItemMASBL = new ItemMASBL();
                            strRetVal = JsonConvert.SerializeObject(new ItemMASBL().CheckItemAvailability(ItemId, FromDate,ToDate), Utility.JsonSettings());
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Searches by item name within a hospital, branch and store through
        /// ItemMASBL.GetItemByMedicineName, with the hospital and branch passed as strings.
        /// </summary>
        [HttpGet]
        [ActionName("GetItemByMedicineName")]
        public string GetItemByMedicineName(string ItemName, string Hospitalid,string Branchid,int StoreId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            MedicineDTO _MedicineDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Only ItemName is required. Hospitalid and Branchid may be null, and
                            // StoreId may be 0.
                            if (ItemName != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetItemByMedicineName(ItemName, Hospitalid, Branchid,StoreId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Looks up product type data for a name and hospital via ItemMASBL.GetProductType.
        /// </summary>
        [HttpGet]
        [ActionName("GetProductType")]
        public string GetProductType(string ItemName, string Hospitalid)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            MedicineProductTypeDTO _MedicineProductTypeDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // As in GetItemByMedicineName, a missing ItemName yields
                            // InvalidRequest, while Hospitalid is forwarded unchecked.
                            if (ItemName != null)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetProductType(ItemName, Hospitalid), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

        /// <summary>
        /// Lists items for several ids passed as one string. The string is forwarded unparsed to
        /// ItemMASBL.ListItemByMultipleItemIds, so its separator format is whatever that method
        /// expects.
        /// </summary>
        [HttpGet]
        [ActionName("ListItemByMultipleItemIds")]
        public string ListItemByMultipleItemIds(string ItemIds)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // The test compares only against "", so an omitted parameter, which
                            // binds to null, passes this check and null reaches the business
                            // layer.
                            if (ItemIds != "" )
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().ListItemByMultipleItemIds(ItemIds), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }
        /// <summary>
        /// Variant of GetByItemId that filters by item, brand, model and size within a hospital and
        /// branch given as strings, and takes no store id.
        /// </summary>
        [HttpGet]
        [ActionName("GetByItemIdHMS")]
        public string GetByItemIdHMS(int ItemId, int BrandId, int ModelNumberId, int SizeId,string HospitalId,string  BranchId)
        {
            var userInfoKey = UserInfoConstants.Failure;
            string strRetVal = null;
            ErrorInfo httpError = null;
            Exception authException = null;
            var authToken = string.Empty;
            var sessionId = string.Empty;
            ItemMASDTO _ItemMASDTO = null;
            IItemMASBL _IItemMASBL = null;
            try
            {
                authToken = Convert.ToString(Request.Headers["X-Auth-Token"]);
                sessionId = Convert.ToString(Request.Headers["SessionID"]);
                if (Utility.IsAuthenticated(authToken, sessionId, out authException))
                {
                    if (Utility.IsAuthorized(authToken, sessionId, out authException))
                    {
                        if (authException == null)
                        {
                            // Here ItemId is the only required value. BrandId, ModelNumberId and
                            // SizeId may be 0, and HospitalId and BranchId may be null.
                            if (ItemId > 0)
                            {
                                _IItemMASBL = new ItemMASBL();
                                strRetVal = JsonConvert.SerializeObject(new ItemMASBL().GetByItemIdHMS(ItemId, BrandId, ModelNumberId, SizeId, HospitalId, BranchId), Utility.JsonSettings());
                            }
                            else
                            {
                                authException = new Exception(UserInfoConstants.InvalidRequest);
                            }
                        }
                        else
                        {
                            authException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                        }
                        if (authException != null)
                        {
                            throw authException;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strRetVal = null;
                httpError = Utility.GetErrorFromException(ex);
            }
            return (Utility.GetResult(strRetVal, httpError));
        }

    }
}

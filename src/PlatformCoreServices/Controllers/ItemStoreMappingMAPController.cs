/*
 * Exposes HTTP endpoints that create, update, list, fetch and delete item-to-store mappings by
 * handing each request to a new ItemStoreMappingMAPBL. Each action runs the same sequence: it
 * reads the X-Auth-Token and SessionID headers, calls Utility.IsAuthenticated and then
 * Utility.IsAuthorized, checks its inputs, calls one business-layer method and serializes that
 * method's return value with Json.NET. Failures are collected in a single Exception variable,
 * which is thrown and caught in the same method, so each action finishes by calling
 * Utility.GetResult with either a JSON payload or an ErrorInfo. No state is kept on the controller
 * between requests.
 */
using PlatformBaseLibrary;
using Newtonsoft.Json;

namespace PlatformCoreServices.Controllers;
using Microsoft.AspNetCore.Mvc;
using CoreDomain;
using PlatformBusiness.Business;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

#region  ItemStoreMappingMAP Methods 
/// <summary>
/// [controller] resolves to ItemStoreMappingMAP and [action] to each ActionName value, so URLs use
/// the action names rather than the C# method names; CreateItemStoreMappingMAP, for example, is
/// reached at POST PlatformCoreServices/Inventory/ItemStoreMappingMAP/Create.
/// </summary>
[Route("PlatformCoreServices/Inventory/[controller]/[action]")]
public class ItemStoreMappingMAPController : Controller
{
    #region Create 


    /// <summary>
    /// Binds the JSON request body to an ItemStoreMappingMAPDTO and passes it to
    /// ItemStoreMappingMAPBL.Create, and the serialized return value of Create becomes the success
    /// payload. When the body is missing or cannot be bound, the parameter is null and the caller
    /// receives the InvalidRequest error instead.
    /// </summary>
    [HttpPost]
    [ActionName("Create")]
    public string CreateItemStoreMappingMAP([FromBody] ItemStoreMappingMAPDTO objItemStoreMappingMAP)
    {
        string result = UserInfoConstants.Failure;
        // rtnstr holds the JSON payload and errorInfo holds the failure, and GetResult at the end
        // receives whichever of the two the path that ran has set.
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        // exp gathers any failure from the checks below. It is thrown once, after all the
        // branches, so every error goes through the same catch block.
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;



        try
        {
            // Convert.ToString turns the header's StringValues into a string, and an absent header
            // becomes an empty string rather than null.
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            // The && short-circuits, so IsAuthorized runs only when IsAuthenticated returns true,
            // and its out argument then overwrites whatever IsAuthenticated wrote to exp. If
            // either check returns false, the whole block is skipped, nothing is thrown and
            // GetResult receives null for both rtnstr and errorInfo.
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                // Both checks can return true and still leave an exception in exp. That case goes
                // to the else branch below.
                if (exp is null)
                {
                    if (objItemStoreMappingMAP is not null)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        // Utility.JsonSettings() controls how the business result is written.
                        // Every action in this controller except List passes these settings.
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.Create(objItemStoreMappingMAP), Utility.JsonSettings());
                    }
                    else
                    {
                        exp = new Exception(UserInfoConstants.InvalidRequest);
                    }
                }
                else
                {
                    // The exception left by the auth checks is replaced here, so its message is
                    // lost and the caller only sees NotAuthenticatedUser.
                    exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                }
                // Throwing here sends the InvalidRequest and NotAuthenticatedUser failures through
                // the catch below, so they become ErrorInfo in the same way as exceptions raised
                // by the business layer or the serializer.
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            // Clearing rtnstr means GetResult never sees a payload while an error is being
            // reported.
            rtnstr = null;
            // GetErrorFromException converts any caught exception into the ErrorInfo that
            // GetResult receives, whether the exception was thrown above or came from
            // ItemStoreMappingMAPBL or JsonConvert.
            errorInfo = Utility.GetErrorFromException(ex);
     
        }
        // The action sets no status code of its own, so success and failure can be told apart only
        // by the string that GetResult builds.
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    #region  UPDATE 
    /// <summary>
    /// Follows the same flow as Create but calls ItemStoreMappingMAPBL.Update. No id is taken from
    /// the URL, and the whole bound DTO is passed to Update as it arrived.
    /// </summary>
    [HttpPost]
    [ActionName("Update")]
    public string UpdateItemStoreMappingMAP([FromBody] ItemStoreMappingMAPDTO objItemStoreMappingMAP)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;

        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (objItemStoreMappingMAP is not null)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.Update(objItemStoreMappingMAP), Utility.JsonSettings());
                    }
                    else
                    {
                        // A null DTO is rejected here, before any business object is created.
                        exp = new Exception(UserInfoConstants.InvalidRequest);
                    }
                }
                else
                {
                    exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                }
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion
    #region List
    /// <summary>
    /// Returns whatever ItemStoreMappingMAPBL.ListCustom produces. The action takes no parameters
    /// and applies no filtering of its own.
    /// </summary>
    [HttpGet]
    [ActionName("List")]
    public string List()
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPDTO objItemStoreMappingMAPDTO = null;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;

        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (objItemStoreMappingMAPDTO is null)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        // This call passes no Utility.JsonSettings(), so Json.NET's default
                        // settings apply and the output format may differ from the other actions.
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.ListCustom());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    #region GetById 
    /// <summary>
    /// Looks up one mapping through ItemStoreMappingMAPBL.GetById. The id comes from the query
    /// string, as in .../Get?id=5, and if it is omitted or is not an integer, model binding leaves
    /// it at 0.
    /// </summary>
    [HttpGet]
    [ActionName("Get")]
    public string GetById(int id)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPDTO objItemStoreMappingMAPDTO = null;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    // Only ids of 1 or more reach the business layer. For example, id=0 or id=-3
                    // is answered with the InvalidRequest error and GetById is never called.
                    if (id > 0)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.GetById(id), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    #region GetByStoreId 
    /// <summary>
    /// Passes one store id to ItemStoreMappingMAPBL.GetByStoreId and serializes its result. StoreId
    /// binds from the query string, where model binding matches key names without regard to case.
    /// </summary>
    [HttpGet]
    [ActionName("GetByStoreId")]
    public string GetByStoreId(int StoreId)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPDTO objItemStoreMappingMAPDTO = null;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    // A missing StoreId binds to 0 and is rejected here with InvalidRequest.
                    if (StoreId > 0)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.GetByStoreId(StoreId), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion


    #region GetItem
    /// <summary>
    /// Requires both a store and a category before calling ItemStoreMappingMAPBL.GetItem, and both
    /// come from the query string.
    /// </summary>
    [HttpGet]
    [ActionName("GetItem")]
    public string GetItem(int StoreId, int CategoryId)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPDTO objItemStoreMappingMAPDTO = null;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    // The two tests are combined with &&, so StoreId=4 with CategoryId=0 is
                    // rejected even though the store id alone would pass.
                    if (StoreId > 0 && CategoryId > 0)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(_iItemStoreMappingMAP.GetItem(StoreId, CategoryId), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion
    #region GetByIdItems 
    /// <summary>
    /// Only id is validated. storeId is forwarded to ItemStoreMappingMAPBL.GetByIdItems whatever
    /// its value, so when the caller leaves it out it arrives there as 0.
    /// </summary>
    [HttpGet]
    [ActionName("GetByIdItems")]
    public string GetByIdItems(int id,int storeId)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPBL _ItemStoreMappingMAPBL = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (id > 0)
                    {
                        _ItemStoreMappingMAPBL = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(_ItemStoreMappingMAPBL.GetByIdItems(id, storeId), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);

        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    /// <summary>
    /// Calls GetReOrderLevelItemCustom for a single store. Like the other store lookups, it answers
    /// StoreId values below 1 with InvalidRequest.
    /// </summary>
    [HttpGet]
    [ActionName("GetReOrderLevelItem")]
    public string GetReOrderLevelItem(int StoreId)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPDTO objStockTransTMDTO = null;
        IItemStoreMappingMAPBL _iItemStoreMappingMAP = null;

        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (StoreId > 0)
                    {
                        _iItemStoreMappingMAP = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(new ItemStoreMappingMAPBL().GetReOrderLevelItemCustom(StoreId), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);

        }
        return Utility.GetResult(rtnstr, errorInfo);
    }

    #region StoreCategoryMappingList 
    /// <summary>
    /// Returns the store and category mapping list from
    /// ItemStoreMappingMAPBL.StoreCategoryMappingList. It reads no request input apart from the two
    /// auth headers.
    /// </summary>
    [HttpGet]
    [ActionName("StoreCategoryMappingList")]
    public string StoreCategoryMappingList()
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        StockWOTransTMDTO objStockTransTMDTO = null;
        ItemStoreMappingMAPBL _ItemStoreMappingMAPBL = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (objStockTransTMDTO is null)
                    {
                        _ItemStoreMappingMAPBL = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(new ItemStoreMappingMAPBL().StoreCategoryMappingList(), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion
    #region StoreCategoryMappingListByStoreId 
    /// <summary>
    /// Unlike the other store lookups, this id has no range check. Zero, negative values and a
    /// missing id, which binds to 0, are all passed straight to StoreCategoryMappingListByStoreId.
    /// </summary>
    [HttpGet]
    [ActionName("StoreCategoryMappingListByStoreId")]
    public string StoreCategoryMappingListByStoreId(int id)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        StockWOTransTMDTO objStockTransTMDTO = null;
        ItemStoreMappingMAPBL _ItemStoreMappingMAPBL = null;
        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);
            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (objStockTransTMDTO is null)
                    {
                        _ItemStoreMappingMAPBL = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject( new ItemStoreMappingMAPBL().StoreCategoryMappingListByStoreId(id), Utility.JsonSettings());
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
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    #region Delete 
    /// <summary>
    /// Mapped to HTTP DELETE, with the id still read from the query string, and returns the
    /// serialized result of ItemStoreMappingMAPBL.Delete. The id &gt; 0 test has no else branch, so
    /// .../Delete?id=0 raises no exception and ends in GetResult with both arguments null instead
    /// of the InvalidRequest error.
    /// </summary>
    [HttpDelete]
    [ActionName("Delete")]
    public string Delete(int id)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPBL _ItemStoreMappingMAPBL = null;

        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    if (id > 0)
                    {
                        _ItemStoreMappingMAPBL = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(new ItemStoreMappingMAPBL().Delete(id), Utility.JsonSettings());
                    }
                }
                else
                {
                    exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                }
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion

    #region ItemDeleteByStoreIdCategoryId 
    /// <summary>
    /// Passes a store and category pair to ItemStoreMappingMAPBL.ItemDeleteByStoreIdCategoryId. As
    /// in Delete, a failed range check sets no exception, so StoreId=2 with categoryId=0 returns
    /// GetResult(null, null).
    /// </summary>
    [HttpDelete]
    [ActionName("ItemDeleteByStoreIdCategoryId")]
    public string ItemDeleteByStoreIdCategoryId(int StoreId,int categoryId)
    {
        string result = UserInfoConstants.Failure;
        string rtnstr = null;
        ErrorInfo errorInfo = null;
        Exception exp = null;
        string token = string.Empty;
        string sessionid = string.Empty;
        ItemStoreMappingMAPBL _ItemStoreMappingMAPBL = null;

        try
        {
            token = Convert.ToString(Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(token, sessionid, out exp) && Utility.IsAuthorized(token, sessionid, out exp))
            {
                if (exp is null)
                {
                    // Both values must be at least 1 before the business call is made.
                    if (StoreId > 0 && categoryId > 0)
                    {
                        _ItemStoreMappingMAPBL = new ItemStoreMappingMAPBL();
                        rtnstr = JsonConvert.SerializeObject(new ItemStoreMappingMAPBL().ItemDeleteByStoreIdCategoryId(StoreId, categoryId), Utility.JsonSettings());
                    }
                }
                else
                {
                    exp = new Exception(UserInfoConstants.NotAuthenticatedUser);
                }
                if (exp is not null)
                {
                    throw exp;
                }
            }
        }
        catch (Exception ex)
        {
            rtnstr = null;
            errorInfo = Utility.GetErrorFromException(ex);
        }
        return Utility.GetResult(rtnstr, errorInfo);
    }
    #endregion
}
#endregion

/*
 * Serves rate contract endpoints: create, update, list, a per-store list, get, delete and two item
 * lookups, one by rate contract id and one by supplier and store. Each action reads the
 * X-Auth-Token and SessionID headers, calls Utility.IsAuthenticated and then Utility.IsAuthorized,
 * checks its input and calls a new RateContractMASBL. The business result is serialized to JSON
 * with Newtonsoft and handed, with any ErrorInfo, to Utility.GetResult, so every action returns a
 * string. Exceptions from any step, including those the actions throw for bad input or rejected
 * tokens, become ErrorInfo via Utility.GetErrorFromException.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness;
using PlatformBusiness.Business;


namespace PlatformCoreServices.Controllers;

/// <summary>
/// [controller] becomes RateContract and [action] the ActionName, so for example GET
/// PlatformCoreServices/Inventory/RateContract/GetItemsBySupplierAndStoreId?SuplierId=3&amp;StoreId=9
/// reaches the supplier lookup. Query keys match the C# parameter names, including the spelling
/// SuplierId.
/// </summary>
[Route("PlatformCoreServices/Inventory/[controller]/[action]")]
public class RateContractController : Controller
{
    /// <summary>
    /// The DTO type is written with its CoreDomain namespace because this file has no using
    /// directive for CoreDomain. A null body becomes an InvalidRequest error; otherwise the DTO
    /// goes to RateContractMASBL.Create.
    /// </summary>
    [HttpPost, ActionName("Create")]
    public string CreateRateContract([FromBody] CoreDomain.RateContractDTO objRateContractDTO)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            // A missing header yields an empty string here, not null, because Convert.ToString
            // receives an empty StringValues.
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            // Both checks write to the same out variable, so the exception IsAuthenticated set is
            // overwritten by IsAuthorized, and only the latter's value decides the branch below.
            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    // IsAuthorized returning true while also supplying an exception is treated as
                    // a failure: the else branch replaces that exception with
                    // NotAuthenticatedUser.
                    if (authorizationException == null)
                    {
                        if (objRateContractDTO != null)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            // The return value of Create is serialized with the options from
                            // Utility.JsonSettings, and the JSON string then travels to GetResult
                            // as resultData.
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRateContractMASBL.Create(objRateContractDTO), Utility.JsonSettings());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // Throwing here sends validation and authorization failures through the same
                    // catch block as business-layer exceptions, so all of them reach the caller in
                    // one format.
                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            // Resetting resultData means GetResult builds its response from the error alone.
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }

    /// <summary>
    /// Posts the whole DTO to RateContractMASBL.Update. No id is read from the URL or the query
    /// string, so the DTO is the only input the business layer gets.
    /// </summary>
    [HttpPost, ActionName("Update")]
    public string UpdateRateContractMAS([FromBody] CoreDomain.RateContractDTO objRateContractDTO)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (objRateContractDTO != null)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRateContractMASBL.Update(objRateContractDTO), Utility.JsonSettings());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }


    /// <summary>
    /// Returns RateContractMASBL.List with no filtering. It is serialized without
    /// Utility.JsonSettings, so the JSON follows Newtonsoft defaults rather than the settings used
    /// by Get or Create.
    /// </summary>
    [HttpGet, ActionName("List")]
    public string List()
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        CoreDomain.RateContractDTO RateContract = null;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (RateContract == null)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            // This call uses the instance created on the previous line, whereas
                            // ListCustom below builds a second RateContractMASBL inline.
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRateContractMASBL.List());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }

    /// <summary>
    /// StoreId comes from the query string and is not range-checked. A request without it binds 0,
    /// and that 0 is passed straight to ListCustom. Like List, the result is serialized without
    /// Utility.JsonSettings.
    /// </summary>
    [HttpGet, ActionName("ListCustom")]
    public string ListCustom(int StoreId)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        CoreDomain.RateContractDTO RateContract = null;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (RateContract == null)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RateContractMASBL().ListCustom(StoreId));

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }

    /// <summary>
    /// id is bound from the query string, since the route has no id segment. ?id=12 fetches record
    /// 12 through GetById, while a missing or zero id yields InvalidRequest.
    /// </summary>
    [HttpGet, ActionName("Get")]
    public string GetById(int id)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        CoreDomain.RateContractDTO RateContract = null;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (id > 0)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRateContractMASBL.GetById(id), Utility.JsonSettings());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }
    /// <summary>
    /// A positive Id from the query string is passed to RateContractMASBL.Delete, and the returned
    /// value is serialized with Utility.JsonSettings.
    /// </summary>
    [HttpDelete, ActionName("Delete")]
    public string Delete(int Id)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (Id > 0)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRateContractMASBL.Delete(Id), Utility.JsonSettings());

                        }

                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }
    /// <summary>
    /// Returns the items of one rate contract. ?Id=12 passes 12 to GetItemsByRateContractId, while
    /// ?Id=0 or an absent Id produces an InvalidRequest error.
    /// </summary>
    [HttpGet, ActionName("GetItemsByRateContractId")]
    public string GetItemsByRateContractId(int Id)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        CoreDomain.RateContractDTO RateContract = null;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (Id > 0)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            // A fresh RateContractMASBL is created inline here, and
                            // objRateContractMASBL from the previous line is not the instance used
                            // for this lookup.
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RateContractMASBL().GetItemsByRateContractId(Id), Utility.JsonSettings());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }

    /// <summary>
    /// Only SuplierId is validated, and StoreId is passed through as bound. SuplierId=3 with no
    /// StoreId calls GetItemsBySupplierAndStoreId(3, 0), while SuplierId=0 yields InvalidRequest
    /// whatever StoreId is.
    /// </summary>
    [HttpGet, ActionName("GetItemsBySupplierAndStoreId")]
    public string GetItemsBySupplierAndStoreId(int SuplierId,int StoreId)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        CoreDomain.RateContractDTO RateContract = null;
        IRateContractMASBL objRateContractMASBL = null;

        try
        {
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
                if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
                {
                    if (authorizationException == null)
                    {
                        if (SuplierId > 0)
                        {
                            objRateContractMASBL = new RateContractMASBL();
                            resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RateContractMASBL().GetItemsBySupplierAndStoreId(SuplierId,StoreId), Utility.JsonSettings());

                        }
                        else
                        {
                            authorizationException = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        authorizationException = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }

                    // At this point authorizationException is non-null only for the InvalidRequest
                    // or NotAuthenticatedUser cases built above, since IsAuthorized's own value
                    // was either accepted as null or replaced.
                    if (authorizationException != null)
                    {
                        throw authorizationException;
                    }
                }

            }

        }
        catch (Exception ex)
        {
            // Any failure, including one thrown by the business call or during serialization, is
            // converted to ErrorInfo here, and resultData is cleared.
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        // GetResult combines the serialized data or the error into the single string this action
        // returns, and every path in the method ends here.
        return Utility.GetResult(resultData, error);
    }
}

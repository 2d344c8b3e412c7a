/*
 * Serves HTTP endpoints for RackMAS records, and each action follows the same path. It reads the
 * X-Auth-Token and SessionID headers, calls Utility.IsAuthenticated and then Utility.IsAuthorized,
 * checks its own input and hands the work to a new RackMASBL instance. The business result is
 * serialized to JSON with Newtonsoft and passed, together with any ErrorInfo, to
 * Utility.GetResult, so every action returns a string rather than an IActionResult. No state is
 * shared between actions or requests. Exceptions raised inside each try block, including those the
 * actions throw themselves for bad input or rejected tokens, become ErrorInfo through
 * Utility.GetErrorFromException.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers;

/// <summary>
/// ASP.NET Core fills [controller] with RackMAS and [action] with each ActionName value, so Create
/// is reached at POST PlatformCoreServices/Inventory/RackMAS/Create and GetById at GET
/// PlatformCoreServices/Inventory/RackMAS/Get?id=5.
/// </summary>
[Route("PlatformCoreServices/Inventory/[controller]/[action]")]
public class RackMASController : Controller
{
    /// <summary>
    /// Reads the rack from the JSON request body and returns the serialized result of
    /// RackMASBL.CreateCustom. When no body object reaches the method, objRackMAS is null and the
    /// request is reported as InvalidRequest instead.
    /// </summary>
    [HttpPost, ActionName("Create")]
    public string CreateRackMAS([FromBody]RackMASDTO objRackMAS)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        // Stays null unless the catch block runs, and the catch clears resultData, so GetResult
        // receives data or an error from this method but not both.
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;
        IRackMASBL objRackMASBL = null;

        try
        {
            // A missing header gives an empty StringValues, and Convert.ToString turns that into
            // an empty string, so the Utility checks receive a string rather than null.
            strUserSecurityToken = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
            sessionid = Convert.ToString(this.Request.Headers["SessionID"]);

            // IsAuthenticated and IsAuthorized write to the same authorizationException out
            // variable, so the second call replaces what the first stored. Only the value left by
            // IsAuthorized is examined below.
            if (Utility.IsAuthenticated(strUserSecurityToken, sessionid, out authorizationException))
            {
               if (Utility.IsAuthorized(strUserSecurityToken, sessionid, out authorizationException))
               {
                   // If IsAuthorized returns true but also hands back an exception through its out
                   // parameter, the else branch replaces that exception with a
                   // NotAuthenticatedUser error.
                   if (authorizationException == null)
                   {
                       if (objRackMAS != null)
                       {

                           objRackMASBL = new RackMASBL();
                           // Utility.JsonSettings supplies the serializer options, and the value
                           // is already a JSON string when it reaches GetResult.
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RackMASBL().CreateCustom(objRackMAS), Utility.JsonSettings());
                       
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

                   // Validation and authorization failures are raised here so that the shared
                   // catch block formats them the same way as exceptions from the business layer.
                   if (authorizationException != null)
                   {
                       throw authorizationException;
                   }
               }

            }

        }
        catch (Exception ex)
        {                     
            // Clearing resultData leaves the error as the only payload that GetResult builds its
            // response from.
            resultData = null;
            error = Utility.GetErrorFromException(ex);
        }

        return Utility.GetResult(resultData, error);
    }

    /// <summary>
    /// Runs the same pipeline as Create but sends the body to RackMASBL.UpdateCustom. No id is read
    /// from the URL or the query string, so the DTO is all the business layer receives.
    /// </summary>
    [HttpPost, ActionName("Update")]
    public string UpdateRackMAS([FromBody]RackMASDTO objRackMAS)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;
        IRackMASBL objRackMASBL = null;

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
                       if (objRackMAS != null)
                       {

                           objRackMASBL = new RackMASBL();
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RackMASBL().UpdateCustom(objRackMAS), Utility.JsonSettings());
                       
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
    /// Takes no input and returns RackMASBL.ListCustom. The result is serialized without
    /// Utility.JsonSettings, so it follows Newtonsoft defaults rather than the options the other
    /// actions pass.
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

        RackMASDTO RackMAS = null;
        IRackMASBL objRackMASBL = null;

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
                       if (RackMAS == null)
                       {
                           objRackMASBL = new RackMASBL();
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RackMASBL().ListCustom());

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
    /// The route template has no id segment, so id binds from the query string. A request such as
    /// GET .../RackMAS/Get with no id binds 0, fails the id &gt; 0 test and yields an
    /// InvalidRequest error.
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

        RackMASDTO RackMAS = null;
        IRackMASBL objRackMASBL = null;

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
                           objRackMASBL = new RackMASBL();
                           // Unlike Create and Update, this call goes through the objRackMASBL
                           // instance built on the line above.
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(objRackMASBL.GetById(id), Utility.JsonSettings());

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
    /// An HTTP DELETE whose Id comes from the query string. A positive Id is passed to
    /// RackMASBL.DeleteCustom, and its return value is serialized as the response data.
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

        IRackMASBL objRackMASBL = null;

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
                           objRackMASBL = new RackMASBL();
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RackMASBL().DeleteCustom(Id), Utility.JsonSettings());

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
    /// An HTTP PUT that passes Id and the Status flag from the query string to RackMASBL.Active. An
    /// omitted Status binds to false, so PUT .../RackMAS/Active?Id=7 calls Active(7, false).
    /// </summary>
    [HttpPut, ActionName("Active")]
    public string Active(int Id, bool Status)
    {
        string strResult = UserInfoConstants.Failure;
        string resultData = null;
        ErrorInfo error = null;
        Exception authorizationException = null;
        string strUserSecurityToken = string.Empty;
        string sessionid = string.Empty;

        IRackMASBL objRackMASBL = null;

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
                           objRackMASBL = new RackMASBL();
                           resultData = Newtonsoft.Json.JsonConvert.SerializeObject(new RackMASBL().Active(Id, Status), Utility.JsonSettings());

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

        // Every path, including the catch, ends at this single return, so callers always get the
        // string envelope that GetResult builds.
        return Utility.GetResult(resultData, error);
    }


}

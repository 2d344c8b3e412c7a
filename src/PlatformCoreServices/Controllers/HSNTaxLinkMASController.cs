/*
 * Exposes create, update, list, get-by-id and delete endpoints for HSN tax link records. Each
 * action sends the payload or id to a new HSNTaxLinkMASBL instance and returns that call's result
 * as a JSON string. Every action runs the same sequence: read the X-Auth-Token and SessionID
 * headers, call Utility.IsAuthenticated and then Utility.IsAuthorized, validate the input, call
 * the business method, then serialize its return value. Failures, including ones raised on purpose
 * for bad input, become an ErrorInfo in the catch block. Utility.GetResult builds the response
 * string from the result and that error.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// [controller] takes the class name without its Controller suffix and [action] takes the
    /// ActionName value, so Create is reached by POST at
    /// PlatformCoreServices/Inventory/HSNTaxLinkMAS/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class HSNTaxLinkMASController : Controller
    {
		/// <summary>
		/// The record arrives as a JSON body; a missing or unbindable body leaves the parameter
		/// null, which the action reports as InvalidRequest.
		/// </summary>
		[HttpPost]
		[ActionName("Create")]
		public string CreateHSNTaxLinkMAS([FromBody]HSNTaxLinkMASDTO objHSNTaxLinkMAS)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			PlatformBusiness.Business.IHSNTaxLinkMASBL objHSNTaxLinkMASBL = null;
			try
			{


				// Both header values go to the Utility checks exactly as received, and the
				// controller keeps no state between requests, so every call has to send them.
				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				// && stops at the first false check, so IsAuthorized runs only after
				// IsAuthenticated succeeds, and its out value replaces the one from
				// IsAuthenticated; if either returns false the block is skipped and GetResult
				// receives a null result and a null error.
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					// Both checks returned true here, yet a non-null out value from IsAuthorized
					// is still treated as a failure and reported as NotAuthenticatedUser.
					if (exceptionEnc == null)
					{
						if (objHSNTaxLinkMAS != null)
						{
							objHSNTaxLinkMASBL = new PlatformBusiness.Business.HSNTaxLinkMASBL();
							result = JsonConvert.SerializeObject(new PlatformBusiness.Business.HSNTaxLinkMASBL().CreateCustom(objHSNTaxLinkMAS), Utility.JsonSettings());
						}
						else
						{
							exceptionEnc = new Exception(UserInfoConstants.InvalidRequest);
						}
					}
					else
					{

						exceptionEnc = new Exception(UserInfoConstants.NotAuthenticatedUser);
					}
					// Throwing here sends validation and authentication failures through the same
					// catch block as business-layer errors, so every failure reaches the caller as
					// one ErrorInfo.
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				// Cleared so that no result is returned alongside an error.
				result = null;
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}
		[HttpPost]
		[ActionName("Update")]
		public string UpdateHSNTaxLinkMAS([FromBody]HSNTaxLinkMASDTO objHSNTaxLinkMAS)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
            PlatformBusiness.Business.IHSNTaxLinkMASBL objHSNTaxLinkMASBL = null;
            try
			{


				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						if (objHSNTaxLinkMAS != null)
						{
							objHSNTaxLinkMASBL = new PlatformBusiness.Business.HSNTaxLinkMASBL();
							result = JsonConvert.SerializeObject(new PlatformBusiness.Business.HSNTaxLinkMASBL().UpdateCustom(objHSNTaxLinkMAS), Utility.JsonSettings());
						}
						else
						{
							exceptionEnc = new Exception(UserInfoConstants.InvalidRequest);
						}
					}
					else
					{

						exceptionEnc = new Exception(UserInfoConstants.NotAuthenticatedUser);
					}
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				result = null;
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}
		[HttpGet]
		[ActionName("List")]
		public string List()
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			HSNTaxLinkMASDTO objHSNTaxLinkMAS = null;
			PlatformBusiness.Business.IHSNTaxLinkMASBL objHSNTaxLinkMASBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						if (objHSNTaxLinkMAS == null)
						{
							objHSNTaxLinkMASBL = new PlatformBusiness.Business.HSNTaxLinkMASBL();
							// Serialized with Json.NET's default settings, unlike the other
							// actions here, which pass Utility.JsonSettings().
							result = JsonConvert.SerializeObject(new PlatformBusiness.Business.HSNTaxLinkMASBL().ListCustom());
						}
						else
						{
							exceptionEnc = new Exception(UserInfoConstants.InvalidRequest);
						}
					}
					else
					{

						exceptionEnc = new Exception(UserInfoConstants.NotAuthenticatedUser);
					}
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				result = null;
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}

		[HttpGet]
		[ActionName("Get")]
		public string GetById(int id)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			HSNTaxLinkMASDTO objHSNTaxLinkMAS = null;
			PlatformBusiness.Business.IHSNTaxLinkMASBL objHSNTaxLinkMASBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// id has no route segment, so it is bound from the request, e.g. the query
						// string Get?id=7; a request without it binds to 0 and, like any value
						// below 1, is rejected with InvalidRequest.
						if (id > 0)
						{
							objHSNTaxLinkMASBL = new PlatformBusiness.Business.HSNTaxLinkMASBL();
							result = JsonConvert.SerializeObject(new PlatformBusiness.Business.HSNTaxLinkMASBL().GetByIdCustom(id), Utility.JsonSettings());
						}
						else
						{
							exceptionEnc = new Exception(UserInfoConstants.InvalidRequest);
						}
					}
					else
					{

						exceptionEnc = new Exception(UserInfoConstants.NotAuthenticatedUser);
					}
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				result = null;
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}
		[HttpDelete]
		[ActionName("Delete")]
		public string Delete(int Id)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			PlatformBusiness.Business.IHSNTaxLinkMASBL objHSNTaxLinkMASBL = null;
			try
			{


				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// Unlike GetById, a non-positive Id sets no error here: the delete is
						// skipped and GetResult receives a null result and a null error.
						if (Id > 0)
						{
							objHSNTaxLinkMASBL = new PlatformBusiness.Business.HSNTaxLinkMASBL();
							result = JsonConvert.SerializeObject(new PlatformBusiness.Business.HSNTaxLinkMASBL().DeleteCustom(Id), Utility.JsonSettings());
						}
					}
					else
					{

						exceptionEnc = new Exception(UserInfoConstants.NotAuthenticatedUser);
					}
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				result = null;
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}
	}
}

/*
 * Serves create, update, list, get-by-id, delete and active-status endpoints for item
 * configuration records. Each action passes the request to ItemConfigurationBL and returns the
 * serialized result as a string. Every action reads the X-Auth-Token and SessionID headers and
 * proceeds only when Utility.IsAuthenticated and then Utility.IsAuthorized both return true with
 * no exception set. Invalid input and authentication failures are thrown so that the catch block
 * turns them into an ErrorInfo, and Utility.GetResult combines the result and error into the
 * response.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using PlatformBusiness.Business;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// Routing uses the ActionName, not the C# method name, so CreateUnitConversion answers POST
    /// PlatformCoreServices/Inventory/ItemConfiguration/Create.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ItemConfigurationController : Controller
    {
		[HttpPost]
		[ActionName("Create")]
		public string CreateUnitConversion([FromBody]ItemConfigurationDTO objItemConfiguration)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			IItemConfigurationBL objItemConfigurationBL = null;
			try
			{
				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				// && skips IsAuthorized when IsAuthenticated is false; a false from either check
				// leaves result and exception null, so GetResult is called with two nulls.
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					// exceptionEnc here holds the out value from IsAuthorized, which overwrote the
					// one from IsAuthenticated.
					if (exceptionEnc == null)
					{
						if (objItemConfiguration != null)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							result = JsonConvert.SerializeObject(new ItemConfigurationBL().CreateCustom(objItemConfiguration), Utility.JsonSettings());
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
					// Throwing sends input and authentication failures through the catch below,
					// the same path as errors from the business layer.
					if (exceptionEnc != null)
					{
						throw exceptionEnc;
					}
				}
			}
			catch (Exception ex)
			{
				// Cleared so no result leaves this action together with an error.
				result = null;
				// Any exception, thrown above or by ItemConfigurationBL, becomes an ErrorInfo and
				// none propagates to ASP.NET Core, so a failure does not change the HTTP status;
				// it is carried only in the string GetResult builds.
				exception = Utility.GetErrorFromException(ex);
			}
			return Utility.GetResult(result, exception);
		}
		[HttpPost]
		[ActionName("Update")]
		public string UpdateUnitConversion([FromBody]ItemConfigurationDTO objItemConfiguration)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
            IItemConfigurationBL objItemConfigurationBL = null;
            try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// A null body, from a missing or unreadable JSON payload, is reported as
						// InvalidRequest before any business call.
						if (objItemConfiguration != null)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							result = JsonConvert.SerializeObject(new ItemConfigurationBL().UpdateCustom(objItemConfiguration), Utility.JsonSettings());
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
			ItemConfigurationDTO objItemConfiguration = null;
			IItemConfigurationBL objItemConfigurationBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						if (objItemConfiguration == null)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							// Uses Json.NET's default settings rather than Utility.JsonSettings(),
							// unlike the single-record actions.
							result = JsonConvert.SerializeObject(new ItemConfigurationBL().ListCustom());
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
			ItemConfigurationDTO objItemConfiguration = null;
			IItemConfigurationBL objItemConfigurationBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// id is bound from the request, e.g. the query string Get?id=3; a missing
						// id binds to 0, and any value below 1 is rejected as InvalidRequest.
						if (id > 0)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							// Unlike the other actions, this one calls GetById on the instance
							// created just above rather than a Custom method on a fresh instance.
							result = JsonConvert.SerializeObject(objItemConfigurationBL.GetById(id), Utility.JsonSettings());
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
			IItemConfigurationBL objItemConfigurationBL = null;
			try
			{


				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// A non-positive Id raises no error: the delete is skipped and GetResult
						// gets a null result and a null error.
						if (Id > 0)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							result = JsonConvert.SerializeObject(new ItemConfigurationBL().DeleteCustom(Id), Utility.JsonSettings());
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
		/// <summary>
		/// Takes Id and Status from the request, e.g. PUT Active?Id=4&amp;Status=false, and passes
		/// both to ItemConfigurationBL.Active; a missing Status binds to false.
		/// </summary>
		[HttpPut]
		[ActionName("Active")]
		public string Active(int Id, bool Status)
		{
			string methodOutput = UserInfoConstants.Failure;
			string result = null;
			ErrorInfo exception = null;
			Exception exceptionEnc = null;
			string authInfo = string.Empty;
			string authInfo2 = string.Empty;
			IItemConfigurationBL objItemConfigurationBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						// As in Delete, an Id below 1 skips the call without reporting an error.
						if (Id > 0)
						{
							objItemConfigurationBL = new ItemConfigurationBL();
							result = JsonConvert.SerializeObject(new ItemConfigurationBL().Active(Id, Status), Utility.JsonSettings());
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

/*
 * Provides one authenticated GET endpoint,
 * PlatformCoreServices/Inventory/ItemConfigurationType/List, which returns the list from
 * ItemConfigurationTypeBL as a JSON string. It uses the same header checks, throw-and-catch error
 * handling and Utility.GetResult response as the other controllers.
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
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class ItemConfigurationTypeController : Controller
    {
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
			ItemConfigurationTypeDTO objItemConfigurationType = null;
			IItemConfigurationTypeBL objItemConfigurationTypeBL = null;
			try
			{

				authInfo = Convert.ToString(this.Request.Headers["X-Auth-Token"]);
				authInfo2 = Convert.ToString(this.Request.Headers["SessionID"]);
				// If either check returns false, nothing is listed and GetResult receives a null
				// result and a null error.
				if (Utility.IsAuthenticated(authInfo, authInfo2, out exceptionEnc) && Utility.IsAuthorized(authInfo, authInfo2, out exceptionEnc))
				{
					if (exceptionEnc == null)
					{
						if (objItemConfigurationType == null)
						{
							objItemConfigurationTypeBL = new ItemConfigurationTypeBL();
							// Serialized with Json.NET's default settings, since no
							// Utility.JsonSettings() is passed.
							result = JsonConvert.SerializeObject(new ItemConfigurationTypeBL().List());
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
	}
}

/*
 * Exposes two calculation actions that each take a request body, pass it to CaculationLogicBL and
 * return the serialized result through Utility.GetResult. Each action first reads the X-Auth-Token
 * and SessionID headers and requires Utility.IsAuthenticated and Utility.IsAuthorized to pass. A
 * null body raises InvalidRequest. Any exception thrown along the way is converted to an ErrorInfo
 * by Utility.GetErrorFromException instead of leaving the action.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using PlatformBusiness.Business;
using System;

namespace PlatformCoreServices.Controllers
{
    /// <summary>
    /// URLs use the ActionName values exactly as written rather than the method names, for example
    /// PlatformCoreServices/Inventory/CalculationLogic/QtyRateCaluclation.
    /// </summary>
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class CalculationLogicController : Controller
    {
        //Quantity wise rate calculation
        [HttpPost]
        [ActionName("QtyRateCaluclation")]
        public string QtyRatecalulation([FromBody] QtyRate objQtyRate)
        {

            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            ICalculationLogicBL ICalculationLogicBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    // If either check returns false, nothing is computed and both the result and
                    // the error stay null. A non-null innerEx after both checks pass becomes
                    // NotAuthenticatedUser.
                    if (innerEx == null)
                    {
                        if (objQtyRate != null)
                        {
                            // The local is typed by the interface and holds a new
                            // CaculationLogicBL for each request.
                            ICalculationLogicBL = new CaculationLogicBL();
                            // The posted QtyRate is handed to Qtyrate, and its result is
                            // serialized with the shared settings.
                            strJsonResult = JsonConvert.SerializeObject(
                                ICalculationLogicBL.Qtyrate(objQtyRate), Utility.JsonSettings());
                        }
                        else
                        {
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;
                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                // The calculation's exception is converted into the error result and is not
                // logged.
                objError = Utility.GetErrorFromException(ex);
            }

            return Utility.GetResult(strJsonResult, objError);
        }

        //Date wise mention tax discount calculation
        [HttpPost]
        [ActionName("TaxDisCalulation")]
        public string TaxDiscalulation([FromBody] QtyRateTaxDis objQtyRate)
        {

            string strResult = UserInfoConstants.Failure;
            string strJsonResult = null;
            ErrorInfo objError = null;
            Exception innerEx = null;
            string header = string.Empty;
            string token = string.Empty;
            ICalculationLogicBL ICalculationLogicBL = null;
            try
            {
                //Step1 : Substitute your Token here
                header = Convert.ToString(Request.Headers["X-Auth-Token"]);
                token = Convert.ToString(Request.Headers["SessionID"]);
                //Step2 : Valiate Authentication, Check if token exist.
                //        If User not authorized , an exceptrion thrown.
                if (Utility.IsAuthenticated(header, token, out innerEx) &&
                Utility.IsAuthorized(header, token, out innerEx))
                {

                    if (innerEx == null)
                    {
                        if (objQtyRate != null)
                        {
                            ICalculationLogicBL = new CaculationLogicBL();
                            // QtyRateTaxDis receives the whole posted body, and its return value
                            // becomes the JSON payload.
                            strJsonResult = JsonConvert.SerializeObject(
                                ICalculationLogicBL.QtyRateTaxDis(objQtyRate), Utility.JsonSettings());
                        }
                        else
                        {
                            innerEx = new Exception(UserInfoConstants.InvalidRequest);
                        }
                    }
                    else
                    {
                        innerEx = new Exception(UserInfoConstants.NotAuthenticatedUser);
                    }
                    if (innerEx != null) throw innerEx;
                }//3-Authenticated
            }
            catch (Exception ex)
            {
                strJsonResult = null;
                objError = Utility.GetErrorFromException(ex);
            }

            // Returns the JSON on success or the ErrorInfo after a failure, through the same
            // helper as the quantity action.
            return Utility.GetResult(strJsonResult, objError);
        }
    }
}

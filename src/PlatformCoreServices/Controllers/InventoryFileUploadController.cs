/*
 * Accepts a multipart form upload, checks the first posted file against an extension allow-list
 * and a 20 MB limit, and writes it to the configured upload folder under a name built from the
 * request's timestamp. The folder comes from the AppSettings:UploadPath setting and is created if
 * missing. Success returns 201 with the stored file name as the body; rejections return 400, and a
 * request with no files or any thrown error returns 404 with an "error" entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using Microsoft.AspNetCore.Http;
using static System.Net.Mime.MediaTypeNames;
using static System.Net.WebRequestMethods;
using Microsoft.AspNetCore.StaticFiles;
using System.Text.Json.Serialization;
using System.Text.Json;
using CoreDomain;
using PlatformBaseLibrary;


namespace PlatformCoreServices.Controllers
{
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class InventoryFileUploadController : Controller
    {      
        private readonly IConfiguration _configuration;

        private readonly ILogger<InventoryFileUploadController> _logger;
        /// <summary>
        /// Read in the field initializer, so each controller instance looks the setting up when
        /// constructed; a null path makes Directory.CreateDirectory throw, which the catch reports
        /// as 404.
        /// </summary>
        private string UploadPath = DataFactory.GetConfiguration()["AppSettings:UploadPath"];

        public InventoryFileUploadController(IConfiguration configuration, ILogger<InventoryFileUploadController> logger)
        {
            _configuration = configuration;
            _logger = logger;
        }

        [HttpPost]
        [ActionName("InventoryImages")]
        public async Task<IActionResult> UploadImages()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Computed once, before the loop, and used as the stored file's base name;
            // FileMode.Create below overwrites a file already stored under the same timestamp and
            // extension.
            var timeStamp = TalteRio.CommonFunction.CommonFunction.GetTimestamp(DateTime.Now);

            try
            {
                var httpRequest = HttpContext.Request;
                // Every path through the loop body returns, so only the first file in the form is
                // handled.
                foreach (var postedFile in httpRequest.Form.Files)
                {
                    if (postedFile != null && postedFile.Length > 0)
                    {
                        // 1024 * 1024 * 20 = 20,971,520 bytes, so a file of 20,971,521 bytes is
                        // rejected.
                        int MaxContentLength = 1024 * 1024 * 20; //Size = 20 MB  

                        IList<string> AllowedExtFile = new List<string> { ".jpg", ".gif", ".png", ".mp3", ".wav" };

                        var ext = Path.GetExtension(postedFile.FileName);
                        // Lowercasing lets .JPG pass the check, but the saved name uses the
                        // extension as posted, so photo.JPG is stored as the timestamp followed by
                        // .JPG; a name with no extension yields an empty string and is rejected.
                        var extension = ext.ToLower();
                        if (!AllowedExtFile.Contains(extension))
                        {
                            var response = "Please upload an image or voice recording of type .jpg, .gif, .png, .mp3, .wav.";
                            dict.Add("error", response);
                            return BadRequest(dict);
                        }
                        else if (postedFile.Length > MaxContentLength)
                        {
                            var response = "Please upload a file up to 20 MB.";
                            dict.Add("error", response);
                            return BadRequest(dict);
                        }
                        else
                        {
                            var fileName = Path.GetFileName(postedFile.FileName);
                            var extensionType = Path.GetExtension(fileName);

                            bool basePathExists = System.IO.Directory.Exists(UploadPath);
                            if (!basePathExists) Directory.CreateDirectory(UploadPath);

                            var filePath = Path.Combine(UploadPath, timeStamp + extensionType);
                            using (var stream = new FileStream(filePath, FileMode.Create))
                            {
                                await postedFile.CopyToAsync(stream);
                            }
                        }
                    }

                    // Also reached when the first file has zero length; nothing was written then,
                    // but the name is still returned with 201.
                    var fileName1 = Path.GetFileName(postedFile.FileName);
                    var extensionType1 = Path.GetExtension(fileName1);

                    var fileNameValue = timeStamp + extensionType1;

                    return Created("", fileNameValue);
                }

                var response3 = "Please upload an image or voice recording.";
                dict.Add("error", response3);
                return NotFound(dict);
            }
            catch (Exception e)
            {
                var response = "Some error occurred.";
                dict.Add("error", response);

                // GetBaseException gives the innermost exception, which is what gets logged; the
                // caller sees only the generic message.
                var exm = e.GetBaseException();

                _logger.LogError($"Error: {exm}, MethodName=PostUserImage");

                return NotFound(dict);
            }
        }
    }
}

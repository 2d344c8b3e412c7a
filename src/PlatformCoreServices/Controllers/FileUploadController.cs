/*
 * Accepts a multipart form upload, validates the first file by extension and size, and saves it
 * under the directory from the AppSettings:UploadPath key, creating that directory on demand. The
 * stored name is a timestamp taken once per request plus the original extension, and that name is
 * returned in a 201 response. Validation failures return 400; an empty file collection or any
 * exception returns 404 with an "error" entry.
 */
using TalteRio.CommonFunction;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using PlatformBaseLibrary;

namespace PlatformCoreServices.Controllers
{
    [Route("PlatformCoreServices/Inventory/[controller]/[action]")]
    public class FileUploadController : Controller
    {
        private readonly IConfiguration _configuration;
        private readonly ILogger<FileUploadController> _logger;


        /// <summary>
        /// Read through DataFactory.GetConfiguration() each time the controller is constructed, not
        /// from the injected IConfiguration.
        /// </summary>
        private string UploadPath = DataFactory.GetConfiguration()["AppSettings:UploadPath"];
        public FileUploadController(IConfiguration configuration, ILogger<FileUploadController> logger)
        {
            _configuration = configuration;
            _logger = logger;
        }
        [HttpPost]
        [ActionName("InventoryImages")]
        public async Task<IActionResult> InventoryImages()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            string tstamp = CommonFunction.GetTimestamp(DateTime.Now);
            try
            {
                var httpRequest = HttpContext.Request;
                // The method returns inside the first iteration, so only the first file in the
                // form is handled.
                foreach (var file in httpRequest.Form.Files)
                {
                    var postedFile = file;
                    if (postedFile != null && postedFile.Length > 0)
                    {
                        // 20 * 1024 * 1024 = 20,971,520 bytes; a file of exactly that size passes
                        // because the test below uses >.
                        var maxsizeLimit = 20 * 1024 * 1024;
                        var validExtensions = new List<string>() { ".jpg", ".gif", ".png", ".mp3", ".wav" };


                        string fileExtension = Path.GetExtension(postedFile.FileName);

                        // Lower-casing makes the check case-insensitive, so "Photo.PNG" passes; a
                        // name without an extension yields an empty string and is rejected.
                        string extension = fileExtension.ToLower();
                        if (!validExtensions.Contains(extension))
                        {
                            var message = "Please upload an image or voice recording of type .jpg, .gif, .png, .mp3, .wav.";
                            dict.Add("error", message);
                            return BadRequest(dict);
                        }
                        if (postedFile.Length > maxsizeLimit)
                        {
                            var message = "Please upload a file up to 20 MB.";
                            dict.Add("error", message);
                            return BadRequest(dict);
                        }
                        var fileName = Path.GetFileName(postedFile.FileName);
                        var ext = Path.GetExtension(fileName);
                        var exists = Directory.Exists(UploadPath);
                        if (!exists)
                        {
                            Directory.CreateDirectory(UploadPath);
                        }
                        // Only the extension of the uploaded name is kept, in its original case:
                        // "Photo.PNG" is stored as the timestamp followed by ".PNG".
                        // FileMode.Create overwrites any existing file with that name.
                        var filePath = Path.Combine(UploadPath, tstamp + ext); //Create a new Name for the file due to security reasons.

                        using (var stream = new FileStream(filePath, FileMode.Create))
                        {

                            await postedFile.CopyToAsync(stream);
                        }

                    }
                    var fileName1 = Path.GetFileName(postedFile.FileName);
                    var ext1 = Path.GetExtension(fileName1);
                    var FILENAME = tstamp + ext1;
                    // Returns 201 with an empty Location and the generated file name as the body.
                    return Created("", FILENAME);
                }
                var message1 = "Please upload an image or voice recording.";
                dict.Add("error", message1);
                return NotFound(dict);
            }
            catch (System.Exception ex)
            {
                // Exceptions, including the one HttpRequest.Form throws for a non-form content
                // type, are logged with their base exception and reported as 404 with a generic
                // message.
                var message = "Some error occurred.";
                dict.Add("error", message);
                var baseException = ex.GetBaseException();
                _logger.LogError($"Error: {baseException}, MethodName=PostUserImage");
                return NotFound(dict);
            }
        }
    }

}

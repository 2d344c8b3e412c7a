/*
 * Makes synchronous HTTP calls to other services and reports each outcome through out or ref
 * parameters. Every public method delegates to Send and chooses only the verb and whether a JSON
 * body or an X-Auth-Token header goes along. Send never throws: an error status still yields its
 * code, body and reason phrase, while an exception yields status 0, a null result and the
 * exception message.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace PlatformBase
{
    /// <summary>
    /// Calls the platform's other services (the Authorize and HMS services) over HTTP.
    /// Each call hands back the response body as a string, the HTTP status code, and the error text if the call failed.
    /// </summary>
    public class WebClient<T>
    {
        /// <summary>
        /// Static, so every instance of a closed WebClient type shares one HttpClient and its
        /// connections.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        public void List(string baseUrl, string relativeUrl, out object result, out int statusCode, out string exceptionMessage)
        {
            Send(HttpMethod.Get, baseUrl, relativeUrl, null, null, out result, out statusCode, out exceptionMessage);
        }

        /// <summary>The same GET, for the callers that hand their variables over by ref.</summary>
        public void List<TResult>(string baseUrl, string relativeUrl, ref TResult result, ref int statusCode, ref string exceptionMessage)
        {
            Send(HttpMethod.Get, baseUrl, relativeUrl, null, null, out object body, out statusCode, out exceptionMessage);
            // Send's result is the response string or null, so this cast works only when TResult
            // accepts a string, such as string or object.
            result = (TResult)body;
        }

        public void Create(string baseUrl, string relativeUrl, object body, out object result, out int statusCode, out string exceptionMessage)
        {
            Send(HttpMethod.Post, baseUrl, relativeUrl, body, null, out result, out statusCode, out exceptionMessage);
        }

        public void CreateHMS(string baseUrl, string relativeUrl, string authToken, object body, out object result, out int statusCode, out string exceptionMessage)
        {
            Send(HttpMethod.Post, baseUrl, relativeUrl, body, authToken, out result, out statusCode, out exceptionMessage);
        }

        public void Update(string baseUrl, string relativeUrl, object body, out object result, out int statusCode, out string exceptionMessage)
        {
            Send(HttpMethod.Put, baseUrl, relativeUrl, body, null, out result, out statusCode, out exceptionMessage);
        }

        private static void Send(HttpMethod method, string baseUrl, string relativeUrl, object body, string authToken,
            out object result, out int statusCode, out string exceptionMessage)
        {
            result = null;
            statusCode = 0;
            exceptionMessage = "";
            try
            {
                using var request = new HttpRequestMessage(method, new Uri(new Uri(baseUrl), relativeUrl));
                if (body != null)
                {
                    // A string body is sent unchanged, and any other object is serialized by
                    // Newtonsoft.
                    string json = body as string ?? JsonConvert.SerializeObject(body);
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                }
                if (authToken != null)
                {
                    request.Headers.Add("X-Auth-Token", authToken);
                }
                using HttpResponseMessage response = Client.Send(request);
                statusCode = (int)response.StatusCode;
                // The body is read even for error statuses, and .Result blocks until the content
                // arrives.
                result = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    exceptionMessage = response.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }
    }
}

/*
 * Starts the program in process and gives tests HTTP calls that go through its real pipeline.
 * NewClient puts the same auth and session headers on each client. Send calls a route under the
 * Inventory path and splits the JSON answer into its result and error parts. Get, Post, Put and
 * Delete go through Send and then Ok, which fails the test on any error. Tests that expect a
 * refusal call Send directly, so the error comes back to them instead of failing the test.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>The running program, in process, and the calls a client makes to it.</summary>
    public class Api : WebApplicationFactory<Program>
    {
        public HttpClient NewClient()
        {
            // CreateClient starts the host on its first use, and later calls reuse that host.
            HttpClient client = CreateClient();
            client.DefaultRequestHeaders.Add("X-Auth-Token", "t");
            client.DefaultRequestHeaders.Add("SessionID", "s");
            return client;
        }

        /// <summary>Sends a request and hands back the answer's "result" and "ErrorInfo".</summary>
        public async Task<(JToken Result, JToken Error)> Send(HttpMethod method, string path, object body = null)
        {
            using HttpClient client = NewClient();
            using var request = new HttpRequestMessage(method, "/PlatformCoreServices/Inventory/" + path);
            if (body != null)
                request.Content = JsonContent.Create(body, body.GetType());
            using HttpResponseMessage response = await client.SendAsync(request);
            string text = await response.Content.ReadAsStringAsync();
            // A refused call still answers with a success status, so only transport or server
            // faults fail here, with the answer text in the message.
            Assert.True(response.IsSuccessStatusCode, path + ": " + (int)response.StatusCode + " " + text);
            JObject answer = JObject.Parse(text);
            // An ErrorCode holding JSON null means there was no error. A missing ErrorInfo also
            // gives null. An ErrorInfo without an ErrorCode counts as an error and is handed back
            // whole.
            JToken error = answer["ErrorInfo"]?["ErrorCode"]?.Type == JTokenType.Null ? null : answer["ErrorInfo"];
            return (answer["result"], error);
        }

        public async Task<JToken> Get(string path) => Ok(await Send(HttpMethod.Get, path));
        public async Task<JToken> Post(string path, object body) => Ok(await Send(HttpMethod.Post, path, body));
        /// <summary>
        /// Put and Delete send no body, so their arguments travel in the query string.
        /// </summary>
        public async Task<JToken> Put(string path) => Ok(await Send(HttpMethod.Put, path));
        public async Task<JToken> Delete(string path) => Ok(await Send(HttpMethod.Delete, path));

        private static JToken Ok((JToken Result, JToken Error) answer)
        {
            Assert.True(answer.Error == null, "the call answered an error: " + answer.Error);
            return answer.Result;
        }

        /// <summary>A name that no other test uses.</summary>
        public static string Unique(string prefix) => prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    /// <summary>
    /// xUnit builds one Api for this collection and runs its test classes one after another, so
    /// they share one host.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<Api> { }
}

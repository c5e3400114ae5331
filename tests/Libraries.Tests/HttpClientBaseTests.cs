using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SpeechClient;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>
    /// Runs HttpClientBase's verbs against a local listener that answers with what it received.
    /// </summary>
    public class HttpClientBaseTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;
        private readonly HttpClientBase _client;

        public HttpClientBaseTests()
        {
            // The listener's port is chosen when the instance is created, so tests do not share a
            // port.
            _baseUrl = "http://127.0.0.1:" + StandIn.FreePort() + "/";
            _listener.Prefixes.Add(_baseUrl);
            _listener.Start();
            // Serve runs on the thread pool for the life of the listener and handles one request
            // at a time.
            Task.Run(Serve);
            _client = new HttpClientBase(new HttpClientHandler(), _baseUrl, "Test", false);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose closes the listener; returning ends the loop
                // quietly.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string echo = context.Request.HttpMethod + " " + context.Request.RawUrl + " " + context.Request.ContentType + " " + body;
                // Paths beginning with /missing get 404 so failure handling can be tested; every
                // other path gets 200.
                context.Response.StatusCode = context.Request.RawUrl.StartsWith("/missing") ? 404 : 200;
                byte[] data = Encoding.UTF8.GetBytes(echo);
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _client.Dispose();
            _listener.Close();
        }

        [Fact]
        public async Task GetJoinsArgumentsIntoTheQuery()
        {
            var result = await _client.DoGetRequest(_baseUrl + "items", new Dictionary<string, string> { { "page", "2" }, { "size", "100" } });
            Assert.True(result.Success);
            Assert.Equal(HttpStatusCode.OK, result.Status);
            // Arguments are joined into the query in dictionary order with & between them.
            Assert.StartsWith("GET /items?page=2&size=100 ", result.Message);

            result = await _client.DoGetRequest(_baseUrl + "items", null);
            // With null arguments the URL is sent without a query string.
            Assert.StartsWith("GET /items ", result.Message);
        }

        [Fact]
        public async Task PostAndPutSendTheBodyKindTheyAreGiven()
        {
            var result = await _client.DoPostRequest(_baseUrl + "a", "{\"x\":1}");
            // A string body is sent as UTF-8 JSON by default; passing true makes it XML.
            Assert.Equal("POST /a application/json; charset=utf-8 {\"x\":1}", result.Message);
            result = await _client.DoPostRequest(_baseUrl + "a", "<x/>", true);
            Assert.Equal("POST /a application/xml; charset=utf-8 <x/>", result.Message);
            result = await _client.DoPostRequest(_baseUrl + "a", content: Encoding.ASCII.GetBytes("k=v"));
            // A byte array is sent as a form-urlencoded body.
            Assert.Equal("POST /a application/x-www-form-urlencoded k=v", result.Message);
            result = await _client.DoPostRequest(_baseUrl + "a", "text", content: Encoding.ASCII.GetBytes("k=v"));
            Assert.True(result.Success);
            // Given both a string body and a byte array, the request carries no content type and
            // no body, yet it still succeeds.
            Assert.Equal("POST /a  ", result.Message);

            result = await _client.DoPutRequest(_baseUrl + "b", "{}");
            Assert.Equal("PUT /b application/json; charset=utf-8 {}", result.Message);
            result = await _client.DoPutRequest(_baseUrl + "b", "<y/>", true);
            Assert.Equal("PUT /b application/xml; charset=utf-8 <y/>", result.Message);
            result = await _client.DoPutRequest(_baseUrl + "b", content: new byte[] { 65 });
            Assert.Equal("PUT /b application/x-www-form-urlencoded A", result.Message);
        }

        [Fact]
        public async Task PatchGoesToBaseUrlAndDeleteToTheUrlGiven()
        {
            // PATCH takes a path relative to the base URL; the other verbs take a full URL.
            var result = await _client.DoPatchRequest("c?id=1", "<z/>");
            Assert.True(result.Success);
            Assert.Equal("PATCH /c?id=1 application/xml; charset=utf-8 <z/>", result.Message);

            result = await _client.DoDeleteRequest(_baseUrl + "d?id=2");
            Assert.True(result.Success);
            Assert.StartsWith("DELETE /d?id=2 ", result.Message);
        }

        [Fact]
        public async Task FailedRequestsReportNoSuccess()
        {
            var result = await _client.DoDeleteRequest(_baseUrl + "missing");
            // A 404 answer is not success, and its status is kept.
            Assert.False(result.Success);
            Assert.Equal(HttpStatusCode.NotFound, result.Status);

            // This client points at a port with no listener, so every verb fails at connection
            // time. The expected result is Success false with a non-empty message rather than a
            // thrown exception.
            var closed = new HttpClientBase(new HttpClientHandler(), "http://127.0.0.1:" + StandIn.FreePort() + "/", "Test", false);
            result = await closed.DoPostRequest("http://127.0.0.1:" + StandIn.FreePort() + "/a", "{}");
            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Message));
            result = await closed.DoPutRequest("http://127.0.0.1:" + StandIn.FreePort() + "/b", "{}");
            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Message));
            result = await closed.DoPatchRequest("c", "<z/>");
            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Message));
            result = await closed.DoGetRequest("http://127.0.0.1:" + StandIn.FreePort() + "/items", null);
            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Message));
        }
    }
}

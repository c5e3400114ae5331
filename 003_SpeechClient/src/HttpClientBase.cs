/*
 * Wraps HttpClient with DELETE, POST, PUT, PATCH and GET helpers that each return an HttpResponse
 * holding the status code, a success flag and the response body as text, instead of throwing.
 * Every helper takes a new id from a process-wide counter, sets the global server certificate
 * validation callback, logs the request, sends it, reads the whole body and logs the reply with
 * line breaks removed. Any exception is caught and its message becomes the result's Message. All
 * logging goes through TraceMessage, which adds the client prefix, echoes to the console when
 * Debug is set, and forwards to a shared log4net logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using log4net;
using SpeechClient.Models;

namespace SpeechClient
{
    public class HttpClientBase : HttpClient
    {
        /// <summary>
        /// One logger serves every instance, so instances are told apart only by
        /// ClientLoggingPrefix inside each message.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("PhonexiaSpeechClientLog");
        /// <summary>
        /// Static, so ids are unique across all instances in the process, not per client.
        /// </summary>
        private static long _requestId;
        /// <summary>
        /// When true, request bodies are written to the log and every log line is also echoed to
        /// the console.
        /// </summary>
        private bool Debug { get; set; }
        /// <summary>
        /// Only DoPatchRequest prefixes this onto the url it sends; the other helpers send url
        /// unchanged.
        /// </summary>
        private string BaseUrl { get; set; }
        /// <summary>
        /// Placed before a dash at the start of every log line, e.g. prefix "stt" gives "stt-7 GET
        /// ...". Public, so it can be changed after construction.
        /// </summary>
        public string ClientLoggingPrefix = "";

        /// <summary>
        /// The handler goes to HttpClient; baseUrl is kept only as a string and is not assigned to
        /// BaseAddress here.
        /// </summary>
        public HttpClientBase(HttpMessageHandler handler, string baseUrl, string clientLoggingPrefix, bool debug) : base(handler)
        {
            BaseUrl = baseUrl;
            ClientLoggingPrefix = clientLoggingPrefix;
            Debug = debug;
        }

        public string GetBaseUrl()
        {
            return BaseUrl;
        }

        /// <summary>
        /// Metoda na vytvareni jednoduchych unikatnich Id pro http dotazy
        /// </summary>
        /// <returns>Id pozadavku</returns>
        private long GetNewRequestId()
        {
            // Interlocked keeps concurrent requests from getting the same id; the counter starts
            // at zero, so the first request in the process gets 1.
            var newId = Interlocked.Increment(ref _requestId);
            return newId;
        }

        /// <summary>
        /// Returns true only when certificate validation found no SslPolicyErrors; any error
        /// rejects the connection.
        /// </summary>
        public bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// DELETE metoda, ktera vraci status kod a zpravu
        /// </summary>
        /// <param name="url">URL z BaseUrl dal - v metode je pouzito pouze</param>
        /// <returns>HttpResponse (zprava o priznaku uspechu a statusu apod)</returns>
        public async Task<HttpResponse> DoDeleteRequest(string url)
        {
            var result = new HttpResponse();
            long requestId = GetNewRequestId();

            try
            {
                // Assigns the process-wide ServicePointManager callback on each call, so it
                // applies to every connection that consults it, not just this client.
                ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
                TraceMessage(requestId + " DELETE " + url, LogLevel.Debug);
                // url is passed as given; a relative url needs this HttpClient's BaseAddress,
                // which the constructor does not set.
                var response = await DeleteAsync(url);

                result.Status = response.StatusCode;
                result.Success = response.IsSuccessStatusCode;

                // The body is read in full whatever the status, so error responses also return
                // their text in Message.
                using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                {
                    result.Message = await reader.ReadToEndAsync();
                }
                TraceMessage(requestId + " DELETE Response(" + response.StatusCode + "): " + result.Message.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
            }
            catch (Exception ex)
            {
                // Status and Success stay as the new HttpResponse had them; only Message tells the
                // caller what went wrong.
                result.Message = ex.Message;
                TraceMessage(requestId + "Error in doDeleteRequest: ", ex, LogLevel.Error);
            }
            return result;
        }

        /// <summary>
        /// POST metoda, ktera vraci status kod a zpravu
        /// </summary>
        /// <param name="url">URL z BaseUrl dal</param>
        /// <param name="data">data odesilana v parametru</param>
        /// <returns>HttpResponse (zprava o priznaku uspechu a statusu apod)</returns> 
        public async Task<HttpResponse> DoPostRequest(string url, string data = "", bool xml = false, byte[] content = null)
        {
            var result = new HttpResponse();
            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
            long requestId = GetNewRequestId();
            try
            {
                // With Debug off only the url is logged, keeping request bodies out of the log.
                // With Debug on and data null, Replace throws and the catch below reports it.
                if (Debug)
                {
                    TraceMessage(requestId + " POST " + url + " : " + data.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
                }
                else
                {
                    TraceMessage(requestId + " POST " + url, LogLevel.Debug);
                }

                HttpContent requestContent = null;
                // Exactly one of data or content must be supplied to send a body: both or neither
                // leave requestContent null and the POST goes out without one. E.g. data "{}" with
                // content null sends JSON; three bytes of content with data "" send
                // form-urlencoded bytes.
                if (!string.IsNullOrEmpty(data) && content == null)
                {
                    requestContent = new StringContent(data, Encoding.UTF8, xml ? "application/xml" : "application/json");
                }
                else if (content != null && string.IsNullOrEmpty(data))
                {
                    requestContent = new ByteArrayContent(content);
                    // Raw bytes are labelled form-urlencoded regardless of what they contain.
                    requestContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                var response = await PostAsync(url, requestContent);

                result.Status = response.StatusCode;
                result.Success = response.IsSuccessStatusCode;

                using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                {
                    result.Message = await reader.ReadToEndAsync();
                }

                TraceMessage(requestId + " POST Response(" + response.StatusCode + "): " + result.Message.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                TraceMessage(requestId + "Error in doPostRequest: ", ex, LogLevel.Error);
            }
            return result;
        }

        /// <summary>
        /// PUT metoda, ktera vraci status kod a zpravu
        /// </summary>
        /// <param name="url">URL z BaseUrl dal</param>
        /// <param name="data">data odesilana v parametru</param>
        /// <returns>HttpResponse (zprava o priznaku uspechu a statusu apod)</returns>
        public async Task<HttpResponse> DoPutRequest(string url, string data = "", bool xml = false, byte[] content = null)
        {
            var result = new HttpResponse();
            ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
            long requestId = GetNewRequestId();

            try
            {
                if (Debug)
                {
                    // The logged address is BaseUrl plus url, while PutAsync below is given url
                    // alone.
                    TraceMessage(requestId + " PUT " + BaseUrl + url + " : " + data.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
                }
                else
                {
                    TraceMessage(requestId + " PUT " + BaseUrl + url, LogLevel.Debug);
                }

                HttpContent requestContent = null;
                // Same body choice as in DoPostRequest: data alone gives text, content alone gives
                // bytes, anything else sends no body.
                if (!string.IsNullOrEmpty(data) && content == null)
                {
                    requestContent = new StringContent(data, Encoding.UTF8, xml ? "application/xml" : "application/json");
                }
                else if (content != null && string.IsNullOrEmpty(data))
                {
                    requestContent = new ByteArrayContent(content);
                    requestContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }

                try
                {
                    var response = await PutAsync(url, requestContent);

                    result.Status = response.StatusCode;
                    result.Success = response.IsSuccessStatusCode;

                    using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                    {
                        result.Message = await reader.ReadToEndAsync();
                    }

                    TraceMessage(requestId + " PUT Response(" + response.StatusCode + "): " + result.Message.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // As in the other helpers, the exception message is returned to the caller while
                // the log gets the inner message when there is one.
                result.Message = ex.Message;
                TraceMessage(requestId + "Error in doPutRequest: ", ex, LogLevel.Error);
            }
            return result;
        }

        /// <summary>
        /// PACTH metoda, ktera vraci status kod a zpravu
        /// </summary>
        /// <param name="url">URL z BaseUrl dal - v metode je pouzito pouze</param>
        /// <returns>HttpResponse (zprava o priznaku uspechu a statusu apod)</returns>
        public async Task<HttpResponse> DoPatchRequest(string url, string data, bool xml = true)
        {
            var result = new HttpResponse();
            long requestId = GetNewRequestId();

            try
            {
                ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
                // PATCH logs at Information level, where the other helpers log requests and
                // replies at Debug.
                if (Debug)
                {
                    TraceMessage(requestId + " PATCH " + BaseUrl + url + " : " + data.Replace("\n", "").Replace("\r", ""), LogLevel.Information);
                }
                else
                {
                    TraceMessage(requestId + " PATCH " + BaseUrl + url, LogLevel.Information);
                }

                var response = await HttpClientExtensions.PatchAsync(this, BaseUrl + url, new StringContent(data, Encoding.UTF8, xml ? "application/xml" : "application/json"));

                result.Status = response.StatusCode;
                result.Success = response.IsSuccessStatusCode;

                using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                {
                    result.Message = await reader.ReadToEndAsync();
                }

                TraceMessage(requestId + " PATCH Response(" + response.StatusCode + "): " + result.Message.Replace("\n", "").Replace("\r", ""), LogLevel.Information);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                TraceMessage(requestId + "Error in doPatchRequest: ", ex, LogLevel.Error);
            }

            return result;
        }

        /// <summary>
        /// GET metoda, ktera vraci status kod a zpravu
        /// </summary>
        /// <param name="url">URL z BaseUrl dal</param>
        /// <param name="args">Argumenty v Url apod. page=2&size=100</param>
        /// <returns>HttpResponse (zprava o priznaku uspechu a statusu apod)</returns>
        public async Task<HttpResponse> DoGetRequest(string url, Dictionary<string, string> args)
        {
            var result = new HttpResponse();

            var urlArgs = "";
            // A null args dictionary means no query string.
            if (args != null)
            {
                foreach (var a in args)
                {
                    // Pairs are joined with "&" in dictionary order, each name and value URL-encoded.
                    // For example, {page: "2", size: "100"} gives "page=2&size=100".
                    urlArgs +=  (string.IsNullOrEmpty(urlArgs) ? "" : "&") + WebUtility.UrlEncode(a.Key) + "=" + WebUtility.UrlEncode(a.Value);
                }
            }
            long requestId = GetNewRequestId();
            try
                
            {
                ServicePointManager.ServerCertificateValidationCallback = AcceptAllCertifications;
                // The "?" is added only when there are arguments, and it is always a fresh "?", so
                // url itself should not already carry a query.
                var url2 = url + (string.IsNullOrEmpty(urlArgs) ? "" : "?" + urlArgs);
                TraceMessage(requestId + " GET " + url2, LogLevel.Debug);

                var response = await GetAsync(url2);
                result.Status = response.StatusCode;
                // 303 See Other also counts as success here, on top of the 2xx codes that
                // IsSuccessStatusCode covers.
                result.Success = response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.SeeOther;
                // Unlike the other helpers, the body is read straight into a string rather than
                // through a StreamReader.
                result.Message = await response.Content.ReadAsStringAsync();

                TraceMessage(requestId + " GET Response(" + response.StatusCode + "): " + result.Message.Replace("\n", "").Replace("\r", ""), LogLevel.Debug);
                response = null;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                TraceMessage(requestId + "Error in doGetRequest: ", ex, LogLevel.Error);
            }
            return result;
        }

        public void TraceMessage(string Msg, Exception ex, LogLevel level = LogLevel.Information)
        {
            // Prefers the inner exception's message when one exists, so a wrapped failure logs its
            // cause; a null ex logs just Msg followed by a space.
            string logMessage = Msg + " " + (ex != null ? (ex.InnerException != null ? ex.InnerException.Message : ex.Message) : "");
            TraceMessage(logMessage, level);
        }

        private void TraceMessage(string Msg, LogLevel level = LogLevel.Information)
        {
            // Every line gets the prefix and a dash, e.g. prefix "A" and "5 GET x" become "A-5 GET
            // x"; an empty prefix still leaves the leading dash.
            Msg = ClientLoggingPrefix + "-" + Msg;
            if (Debug) Console.WriteLine(Msg);

            // Error, Information and Warning map to the matching log4net methods; every other
            // LogLevel value, Debug included, goes to Debug.
            switch (level)
            {
                case LogLevel.Error:
                    _logger.Error(Msg);
                    break;

                case LogLevel.Information:
                    _logger.Info(Msg);
                    break;

                case LogLevel.Warning:
                    _logger.Warn(Msg);
                    break;

                default:
                    _logger.Debug(Msg);
                    break;
            }
        }
    }
}

using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace SpeechClient
{
    /// <summary>
    /// HTTP verbs that HttpClient lacks on .NET Framework.
    /// </summary>
    public static class HttpClientExtensions
    {
        /// <summary>
        /// Sends a PATCH request with the given content to the URI.
        /// </summary>
        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content)
        {
            var request = new HttpRequestMessage(new HttpMethod("PATCH"), requestUri) { Content = content };
            return client.SendAsync(request);
        }
    }
}

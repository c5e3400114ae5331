using System.Net;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client HTTP response.
    /// </summary>
    public class HttpResponse
    {
        /// <summary>
        /// Gets or sets status.
        /// </summary>
        public HttpStatusCode Status { get; set; }

        /// <summary>
        /// Gets or sets message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets flag.
        /// </summary>
        public bool Success { get; set; }
    }
}

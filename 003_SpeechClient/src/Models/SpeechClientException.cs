using System;
using System.Net.Http;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech Client exception.
    /// </summary>
    [Serializable]
    public class SpeechClientException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public SpeechClientException(string message) : base(message) { }
    }
}

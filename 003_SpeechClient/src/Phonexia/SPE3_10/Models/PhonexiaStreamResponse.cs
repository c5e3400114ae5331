/*
 * Reply to a stream request: the stream identifier, its port and type, and the tasks attached to
 * it.
 */
using System.Collections.Generic;
using SpeechClient.Models;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia stream response.
    /// </summary>
    public class PhonexiaStreamResponse
    {
        /// <summary>
        /// Unlike the other response classes, this property is spelled Result rather than result.
        /// </summary>
        public PhonexiaStreamResult Result { get; set; }
    }

    /// <summary>
    /// Phonexia stream result.
    /// </summary>
    public class PhonexiaStreamResult : PhonexiaResult
    {
        /// <summary>
        /// The element type is the base task class, which declares only TaskId, DateCreated and
        /// Technology.
        /// </summary>
        public List<SpeechClientStreamTask> Tasks { get; set; }
        public int Port { get; set; }
        public string Stream { get; set; }
        public StreamType Type { get; set; }
    }
}

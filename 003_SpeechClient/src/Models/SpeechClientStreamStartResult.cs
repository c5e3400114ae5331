using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream result.
    /// </summary>
    public class SpeechClientStreamStartResult
    {
        /// <summary>
        /// Gets or sets stream.
        /// </summary>
        public string Stream { get; set; }

        /// <summary>
        /// Gets or sets server address.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Gets or sets port.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets tasks.
        /// </summary>
        public List<SpeechClientStreamTask> Tasks { get; set; }
    }
}

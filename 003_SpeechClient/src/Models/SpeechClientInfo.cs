 using System;

namespace SpeechClient.Models
 {
    /// <summary>
    /// Speech client info.
    /// </summary>
    public class SpeechClientInfo
    {
        /// <summary>
        /// Gets or sets type.
        /// </summary>
        public SpeechClientType Type { get; set; }

        /// <summary>
        /// Gets or sets version.
        /// </summary>
        public string Version { get; set; }
    }
}

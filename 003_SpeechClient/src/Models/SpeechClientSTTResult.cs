using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client speech-to-text result.
    /// </summary>
    public class SpeechClientSTTResult
    {
        /// <summary>
        /// Gets or sets recording.
        /// </summary>
        public string Recording { get; set; }

        /// <summary>
        /// Gets or sets result state.
        /// </summary>
        public SpeechTechnologyResultState State { get; set; }

        /// <summary>
        /// Gets or sets results.
        /// </summary>
        public List<SpeechClientSTTChannelResult> Results { get; set; }
    }

    /// <summary>
    /// Speech client speech-to-text channel result.
    /// </summary>
    public class SpeechClientSTTChannelResult
    {
        /// <summary>
        /// Gets or sets channel.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets words.
        /// </summary
        public List<SpeechClientSTTWordResult> Words { get; set; }
    }

    /// <summary>
    /// Speech client speech-to-text word result.
    /// </summary>
    public class SpeechClientSTTWordResult
    {
        /// <summary>
        /// Gets or sets till.
        /// </summary>
        public decimal Till { get; set; }

        /// <summary>
        /// Gets or sets word.
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// Gets or sets from.
        /// </summary>
        public decimal From { get; set; }

        /// <summary>
        /// Gets or sets confidence.
        /// </summary>
        public decimal Confidence { get; set; }
    }
}

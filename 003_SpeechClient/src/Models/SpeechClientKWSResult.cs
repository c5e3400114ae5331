using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client kws result.
    /// </summary>
    public class SpeechClientKWSResult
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
        public List<SpeechClientKWSChannelResult> Results { get; set; }
    }

    /// <summary>
    /// Speech client kws channel result.
    /// </summary>
    public class SpeechClientKWSChannelResult
    {
        /// <summary>
        /// Gets or sets channel.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets keywords.
        /// </summary>
        public List<SpeechClientKeywordResult> Keywords { get; set; }
    }

    /// <summary>
    /// Speech client kws keyword result.
    /// </summary>
    public class SpeechClientKeywordResult
    {
        /// <summary>
        /// Gets or sets confidence.
        /// </summary>
        public decimal Confidence { get; set; }

        /// <summary>
        /// Gets or sets till.
        /// </summary>
        public decimal Till { get; set; }

        /// <summary>
        /// Gets or sets keyword.
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// Gets or sets from.
        /// </summary>
        public decimal From { get; set; }
    }
}

using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client language identification result.
    /// </summary>
    public class SpeechClientLIDResult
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
        public List<SpeechClientLIDChannelResult> Results { get; set; } 
    }

    /// <summary>
    /// Speech client language identification channel result.
    /// </summary>
    public class SpeechClientLIDChannelResult
    {
        /// <summary>
        /// Gets or sets channel ID.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets scores.
        /// </summary>
        public List<SpeechClientLID> Scores { get; set; }
    }

    /// <summary>
    /// Speech client language identification.
    /// </summary>
    public class SpeechClientLID
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets score.
        /// </summary>
        public decimal Score { get; set; }
    }
}

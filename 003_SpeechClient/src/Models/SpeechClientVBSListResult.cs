using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client voice biometrics search result.
    /// </summary>
    public class SpeechClientVBSListResult
    {
        /// <summary>
        /// Gets or sets utterence.
        /// </summary>
        public decimal Utterence { get; set; }

        /// <summary>
        /// Gets or sets watchlist.
        /// </summary>
        public string Watchlist { get; set; }

        /// <summary>
        /// Gets or sets scores.
        /// </summary>
        public List<SpeechClientVBSListScore> Scores { get; set; }
    }

    /// <summary>
    /// Speech client voice biometrics search score.
    /// </summary>
    public class SpeechClientVBSListScore
    {
        /// <summary>
        /// Gets or sets voiceprint ID.
        /// </summary>
        public string VoiceprintID { get; set; }

        /// <summary>
        /// Gets or sets score.
        /// </summary>
        public decimal Score { get; set; }
    }

    /// <summary>
    /// Speech client voice biometrics verification result.
    /// </summary>
    public class SpeechClientVBSResult
    {
        /// <summary>
        /// Gets or sets utterence.
        /// </summary>
        public decimal Utterence { get; set; }

        /// <summary>
        /// Gets or sets voiceprint ID.
        /// </summary>
        public string VoiceprintID { get; set; }

        /// <summary>
        /// Gets or sets score.
        /// </summary>
        public decimal Score { get; set; }
    }
}

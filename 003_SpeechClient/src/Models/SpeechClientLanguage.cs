namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client language.
    /// </summary>
    public class SpeechClientLanguage
    {
        /// <summary>
        /// Gets or sets selector.
        /// </summary>
        public string Selector { get; set; }

        /// <summary>
        /// Gets or sets client language.
        /// </summary>
        public string ClientLanguage { get; set; }

        /// <summary>
        /// Gets or sets label.
        /// </summary>
        public string Label { get; set; }
    }
}

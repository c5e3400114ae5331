namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client kws keyword.
    /// </summary>
    public class SpeechClientKeyword
    {
        /// <summary>
        /// Gets or sets word.
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// Gets or sets threshold.
        /// </summary>
        public decimal Threshold { get; set; }
    }
}

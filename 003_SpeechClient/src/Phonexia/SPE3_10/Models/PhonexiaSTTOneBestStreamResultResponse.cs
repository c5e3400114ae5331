namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia speech-to-text one-best-result response.
    /// </summary>
    public class PhonexiaSTTOneBestStreamResultResponse
    {
        public PhonexiaSTTOneBestResultResult result { get; set; }
    }

    /// <summary>
    /// Phonexia speech-to-text one-best-result result.
    /// </summary>
    public class PhonexiaSTTOneBestStreamResultResult : PhonexiaResult
    {
        /// <summary>
        /// This class mirrors PhonexiaSTTOneBestResultResult field for field, including time_range
        /// as an int.
        /// </summary>
        public string file { get; set; }
        public string model { get; set; }
        public int time_range { get; set; }
        public PhonexiaSTTOneBestResult one_best_result { get; set; }
    }
}

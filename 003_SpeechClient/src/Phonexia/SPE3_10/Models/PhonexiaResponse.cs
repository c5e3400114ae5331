namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia response.
    /// </summary>
    public class PhonexiaResponse
    {
        public PhonexiaResult result { get; set; }
    }

    /// <summary>
    /// Phonexia result.
    /// </summary>
    public class PhonexiaResult
    {
        /// <summary>
        /// This is the shared base for most results here. version is an int, not text.
        /// </summary>
        public int version { get; set; }
        public string name { get; set; }
    }
}

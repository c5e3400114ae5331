namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia pending info response.
    /// </summary>
    public class PhonexiaPendingInfoResponse
    {
        public PhonexiaPendingInfoResult result { get; set; }
    }

    /// <summary>
    /// Phonexia pending info result.
    /// </summary>
    public class PhonexiaPendingInfoResult : PhonexiaResult
    {
        public PhonexiaPendingInfo info { get; set; }
    }

    /// <summary>
    /// Phonexia pending info.
    /// </summary>
    public class PhonexiaPendingInfo
    {
        public string id { get; set; }
        /// <summary>
        /// state is kept as raw text rather than an enum, so any value the server sends
        /// deserializes without error.
        /// </summary>
        public string state { get; set; }
    }
}

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia login response.
    /// </summary>
    public class PhonexiaLoginResponse
    {
        public PhonexiaLoginResult result { get; set; }
    }

    /// <summary>
    /// Phonexia login result.
    /// </summary>
    public class PhonexiaLoginResult : PhonexiaResult
    {
        public PhonexiaLoginSession session { get; set; }
    }

    /// <summary>
    /// Phonexia session.
    /// </summary>
    public class PhonexiaLoginSession
    {
        /// <summary>
        /// Only the id is read from the session object. Other session fields are dropped when it is
        /// deserialized.
        /// </summary>
        public string id { get; set; }
    }
}

/*
 * Error body: a result envelope carrying a numeric code and a message.
 */
namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia exception response.
    /// </summary>
    public class PhonexiaExceptionResponse
    {
        public PhonexiaExceptionresult result { get; set; }
    }

    /// <summary>
    /// Holds only the code and message and does not inherit from PhonexiaResult.
    /// </summary>
    public class PhonexiaExceptionresult
    {
        public int code { get; set; }
        public string message { get; set; }
    }
}

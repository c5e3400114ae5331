using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia grapheme response.
    /// </summary>
    public class PhonexiaGraphemeResponse
    {
        public PhonexiaGraphemeResult result { get; set; }
    }

    /// <summary>
    /// Phonexia grapheme result.
    /// </summary>
    public class PhonexiaGraphemeResult : PhonexiaResult
    {
        /// <summary>
        /// This is null, not empty, when the graphemes key is absent from the response.
        /// </summary>
        public List<string> graphemes { get; set; }
    }
}

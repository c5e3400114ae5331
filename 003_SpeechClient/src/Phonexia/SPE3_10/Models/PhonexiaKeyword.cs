/*
 * A keyword together with its alternative phonetic pronunciations, each of which can be switched
 * on or off.
 */
using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia keyword.
    /// </summary>
    public class PhonexiaKeyword
    {
        public string name { get; set; }
        public bool enabled { get; set; }
        /// <summary>
        /// Unlike PhonexiaKWSKeyword, neither the keyword nor its pronunciations carry a threshold
        /// or probability.
        /// </summary>
        public List<PhonexiaKeywordPronunciation> pronunciations { get; set; }
    }

    /// <summary>
    /// Phonexia keyword pronunciation.
    /// </summary>
    public class PhonexiaKeywordPronunciation
    {
        public string phonemes { get; set; }
        public bool enabled { get; set; }
    }
}

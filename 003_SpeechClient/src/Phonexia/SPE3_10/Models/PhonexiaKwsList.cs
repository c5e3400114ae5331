/*
 * Groups keywords with a string-to-strings mapping and a validity flag.
 */
using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia keyword list.
    /// </summary>
    public class PhonexiaKwsList
    {
        public List<PhonexiaKeyword> Keywords { get; set; }
        /// <summary>
        /// Each key maps to a list of strings, and a Dictionary accepts each key only once.
        /// </summary>
        public Dictionary<string, List<string>> Mapping { get; set; }
        public bool Valid { get; set; }
    }
}

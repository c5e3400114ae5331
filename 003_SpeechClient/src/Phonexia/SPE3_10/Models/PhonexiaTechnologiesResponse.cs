using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia technologies response.
    /// </summary
    public class PhonexiaTechnologiesResponse
    {
        public PhonexiaTechnologiesResult result { get; set; }
    }

    /// <summary>
    /// Phonexia technologies result.
    /// </summary>
    public class PhonexiaTechnologiesResult : PhonexiaResult
    {
        public List<PhonexiaTechnology> technologies { get; set; }
    }

    /// <summary>
    /// Phonexia technology.
    /// </summary>
    public class PhonexiaTechnology
    {
        public string name { get; set; }
        public string abbreviation { get; set; }
        /// <summary>
        /// One technology lists several models, each with its own instance counts.
        /// </summary>
        public List<PhonexiaLanguageModel> models { get; set; }
    }

    /// <summary>
    /// Phonexia language model.
    /// </summary>
    public class PhonexiaLanguageModel
    {
        public string name { get; set; }
        /// <summary>
        /// Total and busy instance counts are separate ints. Neither is capped or checked against
        /// the other here.
        /// </summary>
        public int n_total_instancies { get; set; }
        public int n_busy_instancies { get; set; }
    }
}

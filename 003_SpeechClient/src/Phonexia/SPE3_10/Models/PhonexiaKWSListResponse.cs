namespace SpeechClient.Phonexia.SPE3_10.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Phonexia KWS list response.
    /// </summary>
    public class PhonexiaKWSListResponse
    {
        public PhonexiaKWSListResult result { get; set; }
    }

    /// <summary>
    /// Phonexia KWS list result.
    /// </summary>
    public class PhonexiaKWSListResult : PhonexiaResult
    {
        public string model_name { get; set; }
        public string keyword_list { get; set; }
        public List<PhonexiaKWSKeyword> keywords { get; set; }
    }

    /// <summary>
    /// Phonexia KWS keyword.
    /// </summary>
    public class PhonexiaKWSKeyword
    {
        public string name { get; set; }
        public bool enabled { get; set; }
        /// <summary>
        /// The property name is the key it binds to, so renaming it loses the value.
        /// </summary>
        public double treshold { get; set; }
        public List<PhonexiaKWSKeywordPronunciation> pronunciations { get; set; }
    }

    /// <summary>
    /// Phonexia KWS keyword pronunciation.
    /// </summary>
    public class PhonexiaKWSKeywordPronunciation
    {
        public string phonemes { get; set; }
        public bool enabled { get; set; }
        public double probability { get; set; }
        /// <summary>
        /// is_valid belongs to each pronunciation and is independent of its enabled flag.
        /// </summary>
        public bool is_valid { get; set; }
    }
}

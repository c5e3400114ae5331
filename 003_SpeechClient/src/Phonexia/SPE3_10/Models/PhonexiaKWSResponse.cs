/*
 * Keyword spotting result for one file: the file, keyword list and model used, and a flat list of
 * detected words.
 */
using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia KWS response.
    /// </summary>
    public class PhonexiaKWSResponse
    {
        public PhonexiaKWSResult result { get; set; }
    }

    /// <summary>
    /// Phonexia KWS result.
    /// </summary>
    public class PhonexiaKWSResult : PhonexiaResult
    {
       public string file { get; set; }
       public string keyword_list { get; set; }
       public string model { get; set; }
       /// <summary>
       /// Hits from every channel share this single list.
       /// </summary>
       public List<PhonexiaKWSWord> words { get; set; }
    }

    /// <summary>
    /// Phonexia KWS word.
    /// </summary>
    public class PhonexiaKWSWord
    {
        /// <summary>
        /// A hit's channel is known only from this field, so grouping by channel must use it.
        /// </summary>
        public int channel_id { get; set; }
        public decimal score { get; set; }
        public decimal confidence { get; set; }
        /// <summary>
        /// start and end are whole numbers, while score and confidence are decimals.
        /// </summary>
        public long start { get; set; }
        public long end { get; set; }
        public string word { get; set; }
    }
}

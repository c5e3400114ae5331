/*
 * One-best transcript for a file: the file and model, a time_range value, and a best result made
 * of an overall confidence and a word-by-word segmentation.
 */
using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia signle-best-result response.
    /// </summary>
    public class PhonexiaSTTOneBestResultResponse
    {
        /// <summary>
        /// PhonexiaSTTOneBestStreamResultResponse also uses this result class for its result
        /// property.
        /// </summary>
        public PhonexiaSTTOneBestResultResult result { get; set; }
    }

    /// <summary>
    /// </Phonexia signle-best-result result.
    /// </summary-->
    public class PhonexiaSTTOneBestResultResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        /// <summary>
        /// Here time_range is a plain int, while PhonexiaLIDResult uses a PhonexiaTimeRange object
        /// with from_time and to_time.
        /// </summary>
        public int time_range { get; set; }
        public PhonexiaSTTOneBestResult one_best_result { get; set; }
    }

    /// <summary>
    /// Phonexia signle-best-result.
    /// </summary-->
    public class PhonexiaSTTOneBestResult
    {
        public decimal confidence { get; set; }
        /// <summary>
        /// Words from all channels sit in one list, each item naming its own channel_id.
        /// </summary>
        public List<PhonexiaSTTOneBestResultSegmentationitem> segmentation { get; set; }
    }

    /// <summary>
    /// </Phonexia signle-best-result segmentation item.
    /// </summary-->
    public class PhonexiaSTTOneBestResultSegmentationitem
    {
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

using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia language identification response.
    /// </summary>
    public class PhonexiaLIDResponse
    {
        public PhonexiaLIDResult result { get; set; }
    }

    /// <summary>
    /// Phonexia language identification result.
    /// </summary>
    public class PhonexiaLIDResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        public string language_pack { get; set; }
        /// <summary>
        /// Here time_range is an object with decimal bounds, unlike the int time_range of the
        /// speech-to-text results.
        /// </summary>
        public PhonexiaTimeRange time_range { get; set; }
        /// <summary>
        /// There is one entry per channel, each holding a score per language, in the order
        /// received.
        /// </summary>
        public List<PhonexiaLIDChannel> channel_scores { get; set; }
    }

    /// <summary>
    /// Phonexia language identification time range.
    /// </summary>
    public class PhonexiaTimeRange
    {
        public decimal from_time { get; set; }
        public decimal to_time { get; set; }
    }

    /// <summary>
    /// Phonexia language identification channel.
    /// </summary>
    public class PhonexiaLIDChannel
    {
        public int channel { get; set; }
        public List<PhonexiaLID> scores { get; set; }
    }

    /// <summary>
    /// Phonexia language identification.
    /// </summary>
    public class PhonexiaLID
    {
        public string name { get; set; }
        public decimal score { get; set; }
    }
}

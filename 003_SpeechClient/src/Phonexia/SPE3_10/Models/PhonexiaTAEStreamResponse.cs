using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia talk analysis stream response.
    /// </summary>
    public class PhonexiaTAEStreamResponse
    {
        public PhonexiaTAEStreamResult result { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis stream result.
    /// </summary>
    public class PhonexiaTAEStreamResult
    {
        /// <summary>
        /// Unlike the file-based talk analysis result, this class does not derive from
        /// PhonexiaResult, so version and name are not read.
        /// </summary>
        public string file { get; set; }
        public string model { get; set; }
        public List<PhonexiaTAEChannel> monologue { get; set; }
        public PhonexiaTAEConversation conversation { get; set; }
    }

    /// <summary>
    /// Phonexia KWS stream response.
    /// </summary>
    public class PhonexiaKWSStreamResponse
    {
        public PhonexiaKWSStreamResult result { get; set; }
    }

    /// <summary>
    /// Phonexia KWS stream result.
    /// </summary>
    public class PhonexiaKWSStreamResult
    {
        /// <summary>
        /// Like the talk analysis stream result, this class does not derive from PhonexiaResult.
        /// </summary>
        public string model { get; set; }
        public bool is_last { get; set; }
        public string task_id { get; set; }
        public decimal task_execution_time { get; set; }
        public string stream_id { get; set; }
        public string keyword_list { get; set; }
        public List<PhonexiaKWSWord> words { get; set; }
    }
}

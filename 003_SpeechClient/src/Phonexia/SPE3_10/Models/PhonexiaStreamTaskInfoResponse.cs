namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia stream task info response.
    /// </summary>
    public class PhonexiaStreamTaskInfoResponse
    {
        public PhonexiaStreamTaskInfoResult result { get; set; }
    }

    /// <summary>
    /// Phonexia stream task result.
    /// </summary>
    public class PhonexiaStreamTaskInfoResult : PhonexiaResult
    {
        public PhonexiaStreamTaskInfo stream_task_info { get; set; }
    }

    /// <summary>
    /// Phonexia stream task info.
    /// </summary>
    public class PhonexiaStreamTaskInfo
    {
        public string id { get; set; }
        public string state { get; set; }
        /// <summary>
        /// This links the task to its stream. state is raw text, as in PhonexiaPendingInfo, so
        /// unknown states still deserialize.
        /// </summary>
        public string stream_id { get; set; }
    }
}

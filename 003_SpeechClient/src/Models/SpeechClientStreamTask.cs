using System;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream task.
    /// </summary>
    public class SpeechClientStreamTask
    {
        /// <summary>
        /// Gets or sets task ID.
        /// </summary>
        public string TaskId { get; set; }

        /// <summary>
        /// Gets or sets date created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets technology.
        /// </summary>
        public SpeechTechnology Technology { get; set; }
    }
}

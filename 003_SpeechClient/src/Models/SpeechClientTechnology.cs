using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client technology.
    /// </summary>
    public class SpeechClientTechnology
    {
        /// <summary>
        /// Gets or sets technology.
        /// </summary>
        public SpeechTechnology Technology { get; set; }

        /// <summary>
        /// Gets or sets language models.
        /// </summary>
        public List<SpeechClientLanguageModel> LanguageModels { get; set; }
    }

    /// <summary>
    /// Speech client language model.
    /// </summary>
    public class SpeechClientLanguageModel
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets instances.
        /// </summary>
        public int Instances { get; set; }
    }
}

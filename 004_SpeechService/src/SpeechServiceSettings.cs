using System.Collections.Generic;

namespace SpeechService
{
    /// <summary>
    /// All settings of the service; the root of settings.xml.
    /// </summary>
    public class SpeechServiceSettings
    {
        public ServiceSettings ServiceSettings { get; set; }

        /// <summary>
        /// One entry per speech engine client; the service uses the first Phonexia client.
        /// </summary>
        public List<SpeechClient.Models.SpeechClientSettings> SpeechClientSettings { get; set; } = new List<SpeechClient.Models.SpeechClientSettings>();
    }
}

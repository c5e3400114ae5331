using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client settings.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Phonexia.PhonexiaClientSettings))]
    public class SpeechClientSettings
    {
        /// <summary>
        /// Gets or sets API address.
        /// </summary>
        public string APIAddress { get; set; }

        /// <summary>
        /// Gets or sets RTP address.
        /// </summary>
        public string RTPAddress { get; set; }

        /// <summary>
        /// Gets or sets API username.
        /// </summary>
        public string APIUsername { get; set; }

        /// <summary>
        /// Gets or sets API password.
        /// </summary>
        public string APIPassword { get; set; }

        /// <summary>
        /// Gets or sets ignore version.
        /// </summary>
        public bool IgnoreVersion { get; set; }

        /// <summary>
        /// Gets or sets engine type.
        /// </summary>
        public string EngineType { get; set; }

        /// <summary>
        /// Gets or sets maximum processing attempts.
        /// </summary>
        public int MaximumProcessingAttempts { get; set; }

        /// <summary>
        /// Gets or sets polling interval.
        /// </summary>
        public int PollingInterval { get; set; }

        /// <summary>
        /// Gets or sets client ID.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets languages.
        /// </summary>
        public List<SpeechClientLanguage> Languages { get; set; }
    }
}

namespace SpeechService
{
    /// <summary>
    /// Settings of the service itself: where the contact-center server (Talvavan) is, logging and
    /// transcoding.
    /// </summary>
    public class ServiceSettings
    {
        /// <summary>
        /// Host of the Talvavan server.
        /// </summary>
        public string Talvavan { get; set; }

        /// <summary>
        /// The -talvavan argument as given, host with an optional port.
        /// </summary>
        public string TalvavanFull { get; set; }

        public int TalvavanPort { get; set; } = 975;

        /// <summary>
        /// File the log lines are appended to; nothing is written when unset.
        /// </summary>
        public string LogPath { get; set; }

        /// <summary>
        /// Console mode: log lines also go to the console.
        /// </summary>
        public bool Debug { get; set; }

        public string TranscodeEnginePath { get; set; }

        public int TranscodeTimeoutSeconds { get; set; }

        public int NrOfDaysToKeepLogFiles { get; set; }
    }
}

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client log level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Error.
        /// </summary>
        Error,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning,

        /// <summary>
        /// Information.
        /// </summary>
        Information,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug
    }

    /// <summary>
    /// Speech client type.
    /// </summary>
    public enum SpeechClientType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Phonexia SPE3.10 ASR Engine.
        /// </summary>
        PhonexiaSPE3_10
    }
}

/*
 * Server description: version and build, audio-conversion and streaming switches, upload size
 * limits, and the name, version and vendor of each installed plugin.
 */
using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia server info response.
    /// </summary>
    public class PhonexiaServerInfoResponse
    {
        public PhonexiaServerInfoResult result { get; set; }
    }

    /// <summary>
    /// Phonexia server info result.
    /// </summary>
    public class PhonexiaServerInfoResult : PhonexiaResult
    {
        public PhonexiaServerInfo info { get; set; }
        /// <summary>
        /// Plugins are listed one entry per plugin, each with its own version string.
        /// </summary>
        public List<PhonexiaServerPluginInfo> plugin_info { get; set; }
    }

    /// <summary>
    /// Phonexia server info.
    /// </summary>
    public class PhonexiaServerInfo
    {
        /// <summary>
        /// The server version is a string, not a number, so version checks have to compare text.
        /// </summary>
        public string version { get; set; }
        public string build_number { get; set; }
        public bool audio_converter_enabled { get; set; }
        /// <summary>
        /// Both upload limits are int values, so they stay within the int range.
        /// </summary>
        public int maximum_upload_file_size { get; set; }
        public int maximum_upload_meta_file_size { get; set; }
        /// <summary>
        /// RTP and HTTP streaming are reported separately, so one can be available without the
        /// other.
        /// </summary>
        public bool rtp_streams_enabled { get; set; }
        public bool http_streams_enabled { get; set; }
    }

    /// <summary>
    /// Phonexia server plugin info.
    /// </summary>
    public class PhonexiaServerPluginInfo
    {
        public string name { get; set; }
        public string version { get; set; }
        public string vendor { get; set; }
    }
}

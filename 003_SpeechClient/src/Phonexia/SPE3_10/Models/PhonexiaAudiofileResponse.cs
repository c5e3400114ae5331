/*
 * Describes an uploaded audio file as returned inside a result envelope: the version and name
 * inherited from PhonexiaResult, plus one info block with the file's name, timestamps, size, flags
 * and audio properties.
 */
using System;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia audiofile response.
    /// </summary>
    public class PhonexiaAudiofileResponse
    {
        public PhonexiaAudiofileResult result { get; set; }
    }

    /// <summary>
    /// Phonexia audiofile result.
    /// </summary>
    public class PhonexiaAudiofileResult : PhonexiaResult
    {
        public PhonexiaAudiofileInfo info { get; set; }
    }

    public class PhonexiaAudiofileInfo
    {
        public string name { get; set; }
        public DateTime last_modified { get; set; }
        public DateTime created { get; set; }
        public int size { get; set; }
        /// <summary>
        /// Directory entries use this same shape, with is_directory set to tell them apart from
        /// audio files.
        /// </summary>
        public bool is_directory{ get; set; }
        public bool is_registered { get; set; }
        /// <summary>
        /// Sample rate, channel count and length hold the audio properties of the file.
        /// </summary>
        public int frequency { get; set; }
        public double length { get; set; }
        public int n_channels { get; set; }
        public string format { get; set; }
    }
}

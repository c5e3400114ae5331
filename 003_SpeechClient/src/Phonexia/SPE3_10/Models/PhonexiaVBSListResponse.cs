using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia voice biometrics search response.
    /// </summary>
    public class PhonexiaVBSListResponse
    {
        public PhonexiaVBSListResult result { get; set; }
    }

    /// <summary>
    /// Phonexia voice biometrics search result.
    /// </summary>
    public class PhonexiaVBSListResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        /// <summary>
        /// Spelled utterence here and in PhonexiaVBSListStreamResult and PhonexiaVBSResult, but
        /// utterance in PhonexiaVBSStreamResult. Each name binds its own key, so keep them as they
        /// are.
        /// </summary>
        public decimal utterence_length { get; set; }
        public string calibset_name { get; set; }
        /// <summary>
        /// List results carry one score per voiceprint, each with its id. Verification results
        /// carry a single voiceprint_score.
        /// </summary>
        public List<PhonexiaVBSScore> voiceprint_scores { get; set; }
    }

    /// <summary>
    /// Phonexia stream voice biometrics search response.
    /// </summary>
    public class PhonexiaVBSListStreamResponse
    {
        public PhonexiaVBSListStreamResult result { get; set; }
    }

    /// <summary>
    /// Phonexia stream voice biometrics search result.
    /// </summary>
    public class PhonexiaVBSListStreamResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        public decimal utterence_length { get; set; }
        /// <summary>
        /// The stream results add a minimum utterance length limit that the file-based results
        /// lack.
        /// </summary>
        public decimal min_utterence_length_limit { get; set; }
        public string calibset_name { get; set; }
        public List<PhonexiaVBSScore> voiceprint_scores { get; set; }
    }

    /// <summary>
    /// Phonexia stream voice biometrics verification response.
    /// </summary>
    public class PhonexiaVBSStreamResponse
    {
        public PhonexiaVBSStreamResult result { get; set; }
    }

    /// <summary>
    /// Phonexia stream voice biometrics verification result.
    /// </summary>
    public class PhonexiaVBSStreamResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        /// <summary>
        /// This is the one member set spelled utterance. Renaming these to match the others would
        /// stop them binding.
        /// </summary>
        public decimal utterance_length { get; set; }
        public decimal min_utterance_length_limit { get; set; }
        public string calibset_name { get; set; }
        public PhonexiaVBSScore voiceprint_score { get; set; }
    }

    /// <summary>
    /// Phonexia voice biometrics verification response.
    /// </summary>
    public class PhonexiaVBSResponse
    {
        public PhonexiaVBSResult result { get; set; }
    }

    /// <summary>
    /// Phonexia voice biometrics verification result.
    /// </summary>
    public class PhonexiaVBSResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        public decimal utterence_length { get; set; }
        public string calibset_name { get; set; }
        public PhonexiaVBSScore voiceprint_score { get; set; }
    }

    /// <summary>
    /// Phonexia voice biometrics score.
    /// </summary>
    public class PhonexiaVBSScore
    {
        public decimal score { get; set; }
        public string id { get; set; }
    }
}

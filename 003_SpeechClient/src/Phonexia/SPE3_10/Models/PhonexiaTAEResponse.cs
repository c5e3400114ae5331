using System.Collections.Generic;

namespace SpeechClient.Phonexia.SPE3_10.Models
{
    /// <summary>
    /// Phonexia talk analysis response.
    /// </summary>
    public class PhonexiaTAEResponse
    {
        public PhonexiaTAEResult result { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis result.
    /// </summary>
    public class PhonexiaTAEResult : PhonexiaResult
    {
        public string file { get; set; }
        public string model { get; set; }
        public List<PhonexiaTAEChannel> monologue { get; set; }
        public PhonexiaTAEConversation conversation { get; set; }
        /// <summary>
        /// segmentation appears only on this file-based result, not on PhonexiaTAEStreamResult.
        /// </summary>
        public List<PhonexiaTAESegmentation> segmentation { get; set; }
    }

    /// <summary>
    /// Phonexia talk channel.
    /// </summary
    public class PhonexiaTAEChannel
    {
        public int channel { get; set; }
        public decimal speech_length { get; set; }
        public decimal speech_speed { get; set; }
        public decimal total_length { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis conversation.
    /// </summary
    public class PhonexiaTAEConversation
    {
        public List<PhonexiaTAEReaction> reaction { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis reaction.
    /// </summary
    public class PhonexiaTAEReaction
    {
        /// <summary>
        /// channel_from and channel_to give the direction of this reaction entry between two
        /// channels.
        /// </summary>
        public int channel_from { get; set; }
        public int channel_to { get; set; }
        public int speaker_turns { get; set; }
        public decimal avg_reaction { get; set; }
        /// <summary>
        /// The min and max reactions are start and end positions, not lengths. The span is end
        /// minus start, so 12.4 and 13.1 give 0.7.
        /// </summary>
        public PhonexiaTAEReactionValue min_reaction { get; set; }
        public PhonexiaTAEReactionValue max_reaction { get; set; }
        /// <summary>
        /// Each cross-talk interval has its own start and end. The number of intervals is this
        /// list's Count.
        /// </summary>
        public List<PhonexiaTAECrosstalk> cross_talks { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis reaction value.
    /// </summary
    public class PhonexiaTAEReactionValue
    {
        public decimal start { get; set; }
        public decimal end { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis cross talk.
    /// </summary
    public class PhonexiaTAECrosstalk
    {
        public decimal start { get; set; }
        public decimal end { get; set; }
    }

    /// <summary>
    /// Phonexia talk analysis segmentation.
    /// </summary
    public class PhonexiaTAESegmentation
    {
        public int channel_id { get; set; }
        public decimal score { get; set; }
        public decimal confidence { get; set; }
        public long start { get; set; }
        public long end { get; set; }
        public string word { get; set; }
    }
}

using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client talk analysis result.
    /// </summary>
    public class SpeechClientTAEResult
    {
        /// <summary>
        /// Gets or sets recording.
        /// </summary>
        public string Recording { get; set; }

        /// <summary>
        /// Gets or sets channel results.
        /// </summary>
        public List<SpeechClientTAEChannelResult> ChannelResults { get; set; }

        /// <summary>
        /// Gets or sets end silence length.
        /// </summary>
        public double  EndSilenceLength { get; set; }

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets length.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Gets or sets silence end time.
        /// </summary>
        public double SilenceEndTime { get; set; }

        /// <summary>
        /// Gets or sets silence length.
        /// </summary>
        public double SilenceLength { get; set; }

        /// <summary>
        /// Gets or sets silence start time.
        /// </summary>
        public double SilenceStartTime { get; set; }

        /// <summary>
        /// Gets or sets result state.
        /// </summary>
        public SpeechTechnologyResultState State { get; set; }
    }

    /// <summary>
    /// Speech client talk analysis channel result.
    /// </summary>
    public class SpeechClientTAEChannelResult
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeechClientTAEChannelResult()
        {
            // Starts with an empty list so callers can add occurrences without a null check.
            // CrosstalkCount is a separate field and is not updated when items are added here, so
            // the two agree only if the code that fills them keeps them in step. A deserializer or
            // setter can still replace the list, including with null.
            this.CrosstalkOccurences = new List<SpeechClientTAECrosstalkResult>();
        }

        /// <summary>
        /// Gets or sets channel.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets speech lenth.
        /// </summary>
        public decimal SpeechLength { get; set; }

        /// <summary>
        /// Gets or sets crosstalk count.
        /// </summary>
        public int CrosstalkCount { get; set; }

        /// <summary>
        /// Gets or sets speaker turn count.
        /// </summary>
        public int SpeakerTurnCount { get; set; }

        /// <summary>
        /// Gets or sets speech speed.
        /// </summary>
        public decimal SpeechSpeed { get; set; }

        /// <summary>
        /// Gets or sets crosstalk occurences.
        /// </summary>
        public List<SpeechClientTAECrosstalkResult> CrosstalkOccurences { get; set; }
    }

    /// <summary>
    /// Speech client talk analysis crosstalk result.
    /// </summary>
    public class SpeechClientTAECrosstalkResult
    {
        /// <summary>
        /// Gets or sets from.
        /// </summary>
        public decimal From { get; set; }

        /// <summary>
        /// Gets or sets till.
        /// </summary>
        public decimal Till { get; set; }
    }
}

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream voice identification task.
    /// </summary>
    public class SpeechClientStreamVPTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeechClientStreamVPTask()
        {
            // Presets Technology to VP_STREAM. Model and VoiceprintID stay null until set.
            this.Technology = SpeechTechnology.VP_STREAM;
        }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets voiceprint ID.
        /// </summary>
        public string VoiceprintID { get; set; }
    }
}

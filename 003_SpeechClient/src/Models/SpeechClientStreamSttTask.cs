namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream speech-to-text task.
    /// </summary>
    public class SpeechClientStreamSttTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Presets Technology to STT_STREAM so each new instance carries its type.
        /// </summary>
        public SpeechClientStreamSttTask()
        {
            this.Technology = SpeechTechnology.STT_STREAM;
        }
        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }
    }
}

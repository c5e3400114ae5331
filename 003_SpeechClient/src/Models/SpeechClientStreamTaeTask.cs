namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream talk analysis task.
    /// </summary>
    public class SpeechClientStreamTaeTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Presets Technology to TAE_STREAM so each new instance carries its type.
        /// </summary>
        public SpeechClientStreamTaeTask()
        {
            this.Technology = SpeechTechnology.TAE_STREAM;
        }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }
    }
}

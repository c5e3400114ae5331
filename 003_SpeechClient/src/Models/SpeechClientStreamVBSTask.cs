namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream biometrics task.
    /// </summary>
    public class SpeechClientStreamVBSTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeechClientStreamVBSTask()
        {
            // Presets Technology to VBS_STREAM, which later code can still overwrite through the
            // public setter.
            this.Technology = SpeechTechnology.VBS_STREAM;
        }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }
    }
}

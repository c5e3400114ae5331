namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream list biometrics task.
    /// </summary>
    public class SpeechClientStreamVBSListTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeechClientStreamVBSListTask()
        {
            // Presets Technology to VBS_list_STREAM, which later code can still overwrite through
            // the public setter.
            this.Technology = SpeechTechnology.VBS_list_STREAM;
        }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }
    }
}

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream speaker identification task.
    /// </summary>
    public class SpeechClientStreamSidTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeechClientStreamSidTask()
        {
            // Presets Technology to realtime_SID, which later code can still overwrite through the
            // public setter.
            this.Technology = SpeechTechnology.realtime_SID;
        }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }
    }
}

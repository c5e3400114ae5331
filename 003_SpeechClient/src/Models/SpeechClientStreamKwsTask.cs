using ContactCenter.Models.TalvavanObject;
using System.Collections.Generic;

namespace SpeechClient.Models
{
    /// <summary>
    /// Speech client stream keyword spotting task.
    /// </summary>
    public class SpeechClientStreamKwsTask : SpeechClientStreamTask
    {
        /// <summary>
        /// Presets Technology to KWS_STREAM. The setter stays public, so later code can still
        /// overwrite it.
        /// </summary>
        public SpeechClientStreamKwsTask()
        {
            this.Technology = SpeechTechnology.KWS_STREAM;
        }
        /// <summary>
        /// Gets or sets keywords.
        /// </summary>
        public List<SpeechClientKeyword> Keywords { get; set; }

        /// <summary>
        /// Gets or sets model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets KWS list.
        /// </summary>
        public string KwsList { get; set; }

        /// <summary>
        /// Null until set. Each detail pairs a job id and a job instance id with a keyword group.
        /// </summary>
        public List<SpeechKeywordJobDetail> SpeechKeywordJobDetails { get; set; }

        public class SpeechKeywordJobDetail
        {
            public long TalvavanSpeechJobId { get; set; }
            public long JobInstanceId { get; set; }
            public SpeechKeywordGroup KeyWordGroup { get; set; }

        }
    }
}

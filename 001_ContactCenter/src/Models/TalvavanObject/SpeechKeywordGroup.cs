namespace ContactCenter.Models.TalvavanObject
{
    /// <summary>
    /// A group of keywords of a speech job.
    /// </summary>
    public class SpeechKeywordGroup
    {
    }
}

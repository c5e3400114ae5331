namespace ContactCenter.Models.TalvavanObject.Enums
{
    public class SpeechConstants
    {
        /// <summary>
        /// XmlSerializer writes the default value, so the enum needs a member of value 0.
        /// </summary>
        public enum OccurenceType
        {
            None = 0
        }
    }
}

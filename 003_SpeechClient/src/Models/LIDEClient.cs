/*
 * Declares three enumerations: the speech technologies that can be named, the states of a
 * technology's result, and the two stream kinds.
 */
namespace SpeechClient.Models
{
    public enum SpeechTechnology
    {
        /// <summary>
        /// Values are implicit and count up from 0, so inserting or reordering members renumbers
        /// every later one.
        /// </summary>
        TAE,
        KWS,
        STT,
        KWS_STREAM,
        STT_STREAM,
        TAE_STREAM,
        GID,
        AID,
        realtime_SID,
        realtime_SID_list,
        DICTATE,
        VBS,
        VBS_STREAM,
        VBS_list,
        VBS_list_STREAM,
        VP_STREAM,
        LIDC,
        LIDE,
        SIDCALIBSET,
        SIDC,
        SIDE,
        SIDCALIBSET_STREAM,
        SIDC_STREAM,
        SIDE_STREAM,
        SQE,
        VAD,       
        VAD_STREAM
    }

    public enum SpeechTechnologyResultState
    {
        InProgress,
        Done,
        NotApplicable,
        InError
    }

    public enum StreamType
    {
        /// <summary>
        /// Names are lowercase, so ToString() yields "rtp" and "http".
        /// </summary>
        rtp,
        http
    }
}

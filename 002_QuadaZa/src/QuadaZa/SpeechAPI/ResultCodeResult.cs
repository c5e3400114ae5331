/*
 * Turns a speech service ResultCode into an MVC object result whose body carries the code and
 * whose HTTP status is derived from it.
 */
namespace QuadaZa.SpeechAPI;

using Microsoft.AspNetCore.Mvc;

public class ResultCodeResult : ObjectResult
{
    public class Object // this is needed in ASP.NET circa 2.0
    {
        public SpeechServiceReference.ResultCode ResultCode { get; set; }
    }

    public ResultCodeResult(SpeechServiceReference.ResultCode rc)
      : base(new Object { ResultCode = rc })
    {
        StatusCode = GetStatusCodeForResultCode(rc);
    }

    /// <summary>
    /// Success maps to 200 and NoSpeechService to 502; Failed and every other code fall through the
    /// default label to 400.
    /// </summary>
    private static int GetStatusCodeForResultCode(SpeechServiceReference.ResultCode rc)
    {
        switch (rc)
        {
            case SpeechServiceReference.ResultCode.Success: return 200;
            default:
            case SpeechServiceReference.ResultCode.Failed: return 400;
            case SpeechServiceReference.ResultCode.NoSpeechService: return 502; // BAD GATEWAY
        }
    }
}

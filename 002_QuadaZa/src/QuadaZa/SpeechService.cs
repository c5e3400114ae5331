/*
 * Holds one process-wide wrapper around the speech service client. VerifyClient creates the
 * wrapper from URL on its first call. On later calls it probes the service with a Test call when
 * there has been no activity for MinimumDelayBeforeTestOnVerify, and otherwise asks the wrapper to
 * reopen a channel that is not open. UpdateLastActivity records the time that the probe delay is
 * measured from.
 */
namespace QuadaZa;

using SpeechServiceReference;
using System;
using TimeSpan = System.TimeSpan;

public class SpeechService
{
    protected static DateTime _lastActivity = default(DateTime);
    protected static WCFClientWrapper<SpeechServiceClient, ISpeechService, object> _clientWrapper = null;

    /// <summary>
    /// With the default of 1 minute, a call made 90 s after the last activity runs a probe;
    /// _lastActivity starts at DateTime.MinValue, so the first check after creation always probes.
    /// </summary>
    public static TimeSpan MinimumDelayBeforeTestOnVerify { get; set; } = new TimeSpan(0, 1, 0); // 1 minute
    public static SpeechServiceClient Client => _clientWrapper?.Client;

    public static string URL { get; set; }

    public static bool VerifyClient()
    {
        // URL must be set before this first call, because the wrapper keeps the value it was given
        // at construction.
        if (_clientWrapper == null)
        {
            // Requests that arrive together before the first wrapper exists all keep the one stored first.
            var clientWrapper = new WCFClientWrapper<SpeechServiceClient, ISpeechService, object>(URL);
            clientWrapper.AutoReconnect = false;
            System.Threading.Interlocked.CompareExchange(ref _clientWrapper, clientWrapper, null);
        }
        else if (_clientWrapper.Client != null && DateTime.Now - _lastActivity > MinimumDelayBeforeTestOnVerify)
        {
            try
            {
                // Result blocks until the probe returns. A failed or throwing probe falls through
                // to VerifyClient(false), which returns NoAction for a channel that is still
                // Opened, so the method still reports true.
                if (_clientWrapper.Client.TestAsync().Result == ResultCode.Success)
                    return true;
            }
            catch (Exception)
            {
                // NO NEED TO LOG TEST EXCEPTIONS
            }
        }

        var res = _clientWrapper.VerifyClient(false);

        return res != WCFClientWrapper.VerifyClientResult.Error;
    }

    public static void UpdateLastActivity()
    {
        _lastActivity = DateTime.Now;
    }
}

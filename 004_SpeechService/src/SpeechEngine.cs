/*
 * Serves the voiceprint operations for calls that Talvavan reports active. Under _lock it keeps
 * two pieces of state: the active-call map, which Talvavan's lines replace wholesale, and a map
 * from (call, channel) to the stream opened on the speech client. Start creates the SocketHandler.
 * In service mode, a 100 ms timer pumps its received lines into ApplyActiveCalls. Start, check and
 * stop each log in if needed, call the client synchronously and talk to Talvavan through
 * SendRtpRequest. Any client failure clears the login, so the next operation logs in again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ContactCenter.Helpers;
using SpeechClient.Models;
using SpeechClient.Phonexia;
using SpeechServiceReference;

namespace SpeechService
{
    /// <summary>
    /// Drives the speech engine for the calls that Talvavan reports active: voiceprint verification
    /// of a call channel streams its audio from Talvavan over RTP to the engine.
    /// </summary>
    public class SpeechEngine
    {
        private readonly SpeechServiceSettings _settings;
        private readonly EventLog _eventLog;
        private readonly PhonexiaSpeechClient _client;
        private readonly object _lock = new object();
        private static readonly object _logLock = new object();
        /// <summary>
        /// Caches a successful login. Test and ClientFailed clear it, which forces the next
        /// operation to log in anew.
        /// </summary>
        private bool _loggedIn;
        /// <summary>
        /// Maps each call id to its channel numbers from Talvavan's latest complete list.
        /// ApplyActiveCalls swaps in a new dictionary rather than editing this one.
        /// </summary>
        private Dictionary<long, long[]> _activeCalls = new Dictionary<long, long[]>();
        /// <summary>
        /// Keyed by (callId, channel). Tuple compares by value, so a fresh Tuple.Create(callId,
        /// channel) finds the stored entry.
        /// </summary>
        private readonly Dictionary<Tuple<long, int>, SpeechClientStreamStartResult> _verifications = new Dictionary<Tuple<long, int>, SpeechClientStreamStartResult>();
        private Timer _eventTimer;

        public SocketHandler SocketHandler { get; private set; }

        /// <summary>
        /// Without an event log no timer is created, so something else must call
        /// SocketHandler.DoEvents for active-call lists to be applied.
        /// </summary>
        public SpeechEngine(SpeechServiceSettings settings) : this(settings, null)
        {
        }

        public SpeechEngine(SpeechServiceSettings settings, EventLog eventLog)
        {
            _settings = settings;
            _eventLog = eventLog;
            // Uses the first speech-client settings entry of the required type. First throws
            // InvalidOperationException when there is none.
            _client = new PhonexiaSpeechClient(settings.SpeechClientSettings.OfType<PhonexiaClientSettings>().First(), settings.ServiceSettings.Debug);
        }

        public void Start()
        {
            SocketHandler = new SocketHandler(this, _settings.ServiceSettings.Talvavan, _settings.ServiceSettings.TalvavanPort);
            // As a service nothing else pumps the socket's events.
            if (_eventLog != null)
            {
                // Fires first after 100 ms and then every 100 ms on the thread pool. Ticks do
                // nothing while disconnected, so lines still queued when a connection drops wait
                // for the next connection.
                _eventTimer = new Timer(state => { if (SocketHandler.HasSocket) SocketHandler.DoEvents(); }, null, 100, 100);
            }
            Log("Speech engine started, Talvavan {0}:{1}", _settings.ServiceSettings.Talvavan, _settings.ServiceSettings.TalvavanPort);
        }

        public void Stop()
        {
            // The timer is disposed first so no further lists are applied while streams are being
            // stopped.
            _eventTimer?.Dispose();
            lock (_lock)
            {
                // ToList copies the keys because StopVoiceprintVerification removes entries. It
                // takes _lock again, which succeeds because Monitor is re-entrant on the same
                // thread.
                foreach (var key in _verifications.Keys.ToList())
                {
                    StopVoiceprintVerification(key.Item1, key.Item2);
                }
            }
            // SocketHandler is still null if Start was never called.
            SocketHandler?.Close();
            Log("Speech engine stopped");
        }

        /// <summary>
        /// Logs in to the speech engine and reads its server info.
        /// </summary>
        public ResultCode Test()
        {
            lock (_lock)
            {
                try
                {
                    // Clearing the flag makes Test log in for real instead of relying on an
                    // earlier login.
                    _loggedIn = false;
                    Login();
                    // GetAwaiter().GetResult() blocks while holding the lock and rethrows the
                    // task's own exception rather than an AggregateException.
                    var info = _client.GetServerInfo().GetAwaiter().GetResult();
                    Log("Test: speech engine {0} {1}", info.Type, info.Version);
                    return ResultCode.Success;
                }
                catch (Exception ex)
                {
                    return ClientFailed("Test", ex);
                }
            }
        }

        public ResultCode StartVoiceprintVerification(long callId, int channel)
        {
            lock (_lock)
            {
                // The checks run in order. A missing connection wins over an unknown call, and an
                // unknown call wins over a running verification.
                if (SocketHandler == null || !SocketHandler.HasSocket)
                {
                    return ResultCode.NoTalvavanConnection;
                }
                long[] channels;
                // Example: with active calls {42: [1, 2]}, (42, 2) passes, while (42, 3) and (7,
                // 1) return UnknownObject.
                if (!_activeCalls.TryGetValue(callId, out channels) || !channels.Contains(channel))
                {
                    return ResultCode.UnknownObject;
                }
                var key = Tuple.Create(callId, channel);
                if (_verifications.ContainsKey(key))
                {
                    return ResultCode.ObjectInUse;
                }
                try
                {
                    Login();
                    var stream = _client.StartStream(new SpeechClientStreamVPTask()).GetAwaiter().GetResult();
                    SendRtpRequest(callId, channel, stream.ServerAddress, stream.Port);
                    // The entry is recorded only after both the stream and the RTP request
                    // succeeded. After a failure the key stays free and Failed is returned.
                    _verifications[key] = stream;
                    Log("Voiceprint verification started for call {0} channel {1}: stream {2}, port {3}", callId, channel, stream.Stream, stream.Port);
                    return ResultCode.Success;
                }
                catch (Exception ex)
                {
                    return ClientFailed("Start voiceprint verification", ex);
                }
            }
        }

        public ResultCode CheckVoiceprintVerification(long callId, int channel, string voiceprintId, ref CheckVoiceprintResult result)
        {
            lock (_lock)
            {
                SpeechClientStreamStartResult stream;
                if (!_verifications.TryGetValue(Tuple.Create(callId, channel), out stream))
                {
                    return ResultCode.UnknownObject;
                }
                try
                {
                    Login();
                    // Scores the given voiceprint against the stream's first task; the stream was
                    // started with a single voiceprint task. result is written only on success, so
                    // on failure the caller's value is unchanged.
                    var vbs = _client.GetVBSStreamResult(stream.Tasks[0].TaskId, voiceprintId).GetAwaiter().GetResult();
                    result = new CheckVoiceprintResult { ConfidenceLevel = (float)vbs.Score, UtteranceLength = (float)vbs.Utterence };
                    return ResultCode.Success;
                }
                catch (Exception ex)
                {
                    return ClientFailed("Check voiceprint verification", ex);
                }
            }
        }

        public ResultCode StopVoiceprintVerification(long callId, int channel)
        {
            lock (_lock)
            {
                var key = Tuple.Create(callId, channel);
                SpeechClientStreamStartResult stream;
                if (!_verifications.TryGetValue(key, out stream))
                {
                    return ResultCode.UnknownObject;
                }
                // The entry is removed before the remote steps, so even if they fail the pair
                // counts as stopped and can be started again.
                _verifications.Remove(key);
                try
                {
                    // Port 0 tells Talvavan to stop sending. The request is skipped while
                    // disconnected, and the stream is still closed on the speech client.
                    if (SocketHandler.HasSocket)
                    {
                        SendRtpRequest(callId, channel, stream.ServerAddress, 0);
                    }
                    Login();
                    _client.CloseStream(stream.Stream).GetAwaiter().GetResult();
                    Log("Voiceprint verification stopped for call {0} channel {1}", callId, channel);
                    return ResultCode.Success;
                }
                catch (Exception ex)
                {
                    return ClientFailed("Stop voiceprint verification", ex);
                }
            }
        }

        /// <summary>
        /// Replaces the active calls with Talvavan's complete list: call ids and their channels.
        /// </summary>
        public void ApplyActiveCalls(string xml)
        {
            // Parsing happens outside the lock; only the swap below is locked, so check and start
            // calls wait just for the assignment.
            var callIds = new List<long>();
            var channels = new List<string>();
            if (!XmlHelper.GetDictFromXml(ref xml, callIds, channels))
            {
                // On a parse failure the previous active-call map stays in force.
                Log("Cannot read the active calls from Talvavan: {0}", xml);
                return;
            }
            var activeCalls = new Dictionary<long, long[]>();
            for (int i = 0; i < callIds.Count; i++)
            {
                // Each value is a comma-separated channel list, so key 5 with "1,2" gives 5 → [1,
                // 2]. A repeated call id keeps its last entry.
                activeCalls[callIds[i]] = TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfIds(channels[i], ',');
            }
            lock (_lock)
            {
                _activeCalls = activeCalls;
            }
            Log("Active calls: {0}", activeCalls.Count);
        }

        /// <summary>
        /// Asks Talvavan to send the audio of a call channel as RTP to address:port; port 0 stops it.
        /// </summary>
        private void SendRtpRequest(long callId, int channel, string address, int port)
        {
            // Sends the four named fields as one dictionary document, written as a single line by
            // SocketHandler.Send.
            SocketHandler.Send(XmlHelper.GetAsXmlDict(
                new[] { "CallId", "Channel", "Address", "Port" },
                new[] { callId.ToString(), channel.ToString(), address, port.ToString() }));
        }

        private void Login()
        {
            if (!_loggedIn)
            {
                _client.Login().GetAwaiter().GetResult();
                _loggedIn = true;
            }
        }

        private ResultCode ClientFailed(string operation, Exception ex)
        {
            // Clearing the flag makes the next operation log in again after any failure.
            _loggedIn = false;
            Log("{0} failed: {1}", operation, ex.Message);
            return ResultCode.Failed;
        }

        public void Log(string format, params object[] args)
        {
            // The message is formatted outside the lock. _logLock is static, so all engines in the
            // process write one line at a time.
            string message = string.Format(format, args);
            lock (_logLock)
            {
                // Only the file line carries the timestamp; the console and the event log get the
                // bare message.
                Program.WriteToLogFile(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message);
                if (_settings.ServiceSettings.Debug)
                {
                    Console.WriteLine(message);
                }
                _eventLog?.WriteEntry(message, EventLogEntryType.Information);
            }
        }
    }
}

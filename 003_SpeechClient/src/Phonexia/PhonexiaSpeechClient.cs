using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SpeechClient.Models;
using SpeechClient.Phonexia.SPE3_10.Models;

namespace SpeechClient.Phonexia
{
    /// <summary>
    /// Client of the Phonexia speech engine (SPE 3.10 REST API). Every call that fails on the engine
    /// throws a SpeechClientException with the engine's message.
    /// </summary>
    public class PhonexiaSpeechClient : HttpClientBase
    {
        private readonly PhonexiaClientSettings _settings;

        public PhonexiaSpeechClient(PhonexiaClientSettings settings, bool debug = false)
            : base(new HttpClientHandler(), settings.APIAddress, settings.ClientId, debug)
        {
            _settings = settings;
        }

        /// <summary>
        /// Logs in with the API credentials; later requests carry the session it returns.
        /// </summary>
        public async Task Login()
        {
            DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(_settings.APIUsername + ":" + _settings.APIPassword)));
            var login = Read<PhonexiaLoginResponse>(await DoPostRequest(GetUrl("login")));
            DefaultRequestHeaders.Remove("X-SessionID");
            DefaultRequestHeaders.Add("X-SessionID", login.result.session.id);
        }

        /// <summary>
        /// Reads the server info; a version other than 3.10 is refused unless IgnoreVersion is set.
        /// </summary>
        public async Task<SpeechClientInfo> GetServerInfo()
        {
            var info = Read<PhonexiaServerInfoResponse>(await DoGetRequest(GetUrl("server/info"), null));
            string version = info.result.info.version;
            if (!_settings.IgnoreVersion && (version == null || !version.StartsWith("3.10")))
            {
                throw new SpeechClientException("Unsupported Phonexia version " + version);
            }
            return new SpeechClientInfo { Type = SpeechClientType.PhonexiaSPE3_10, Version = version };
        }

        /// <summary>
        /// Opens an RTP stream and starts the voiceprint task on it; the audio is to be sent to
        /// ServerAddress:Port of the result.
        /// </summary>
        public async Task<SpeechClientStreamStartResult> StartStream(SpeechClientStreamVPTask task)
        {
            var stream = Read<PhonexiaStreamResponse>(await DoPostRequest(GetUrl("stream/rtp/open"))).Result;
            var taskInfo = Read<PhonexiaStreamTaskInfoResponse>(
                await DoPostRequest(GetUrl("technologies/speakerid/stream?stream_id=" + stream.Stream)));
            task.TaskId = taskInfo.result.stream_task_info.id;
            task.DateCreated = DateTime.UtcNow;
            return new SpeechClientStreamStartResult
            {
                Stream = stream.Stream,
                ServerAddress = _settings.RTPAddress,
                Port = stream.Port,
                Tasks = new List<SpeechClientStreamTask> { task }
            };
        }

        /// <summary>
        /// Reads the verification of the audio a stream task has received so far against a voiceprint.
        /// </summary>
        public async Task<SpeechClientVBSResult> GetVBSStreamResult(string taskId, string voiceprintId)
        {
            var result = Read<PhonexiaVBSStreamResponse>(await DoGetRequest(GetUrl("technologies/speakerid/stream/result"),
                new Dictionary<string, string> { { "task_id", taskId }, { "voiceprint", voiceprintId } })).result;
            return new SpeechClientVBSResult
            {
                Utterence = result.utterance_length,
                VoiceprintID = result.voiceprint_score.id,
                Score = result.voiceprint_score.score
            };
        }

        public async Task CloseStream(string stream)
        {
            Read<PhonexiaResponse>(await DoDeleteRequest(GetUrl("stream/rtp/close?stream_id=" + stream)));
        }

        private string GetUrl(string path)
        {
            return GetBaseUrl().TrimEnd('/') + "/" + path;
        }

        private static T Read<T>(HttpResponse response)
        {
            if (!response.Success)
            {
                string message = response.Message;
                try
                {
                    message = JsonConvert.DeserializeObject<PhonexiaExceptionResponse>(message)?.result?.message ?? message;
                }
                catch (JsonException)
                {
                }
                throw new SpeechClientException(message ?? "Phonexia request failed (" + response.Status + ")");
            }
            return JsonConvert.DeserializeObject<T>(response.Message);
        }
    }
}

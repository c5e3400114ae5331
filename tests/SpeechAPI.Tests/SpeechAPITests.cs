using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Libraries.Tests;
using QuadaZa.SpeechAPI;
using SpeechServiceReference;
using Xunit;

namespace SpeechAPI.Tests
{
    public class ResultCodeResultTests
    {
        [Fact]
        public void StatusFollowsTheResultCode()
        {
            // Success maps to 200, Failed and UnknownObject to 400, and NoSpeechService to 502.
            // The body object carries the code unchanged.
            Assert.Equal(200, new ResultCodeResult(ResultCode.Success).StatusCode);
            Assert.Equal(400, new ResultCodeResult(ResultCode.Failed).StatusCode);
            Assert.Equal(400, new ResultCodeResult(ResultCode.UnknownObject).StatusCode);
            Assert.Equal(502, new ResultCodeResult(ResultCode.NoSpeechService).StatusCode);
            Assert.Equal(ResultCode.NoSpeechService, ((ResultCodeResult.Object)new ResultCodeResult(ResultCode.NoSpeechService).Value).ResultCode);
        }
    }

    /// <summary>
    /// Starts the SpeechAPI as built, in a folder of its own with its own appsettings.json.
    /// </summary>
    public abstract class SpeechAPITestBase : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temp folder. The API's files live in its api subfolder, and
        /// other files sit at the top level.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected readonly HttpClient Http = new HttpClient();

        protected SpeechAPITestBase()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "api"));
        }

        public virtual void Dispose()
        {
            Http.Dispose();
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// The settings are built by string concatenation, so a virtualDirectory containing quotes
        /// or backslashes would break the JSON. This must run before the first Call, because
        /// HttpClient rejects a new BaseAddress once it has sent a request.
        /// </summary>
        protected StandIn StartApi(int wcfPort, string virtualDirectory = "")
        {
            File.WriteAllText(Path.Combine(Dir, "api", "appsettings.json"),
                "{\"Configuration\": {\"SpeechServiceURL\": \"net.tcp://localhost:" + wcfPort + "/SpeechService\", \"VirtualDirectory\": \"" + virtualDirectory + "\"}}");
            int port = StandIn.FreePort();
            string api = Path.Combine(StandIn.BuildOutput("002_QuadaZa", "net10.0"), "SpeechAPI.dll");
            // The working folder is the api subfolder, where appsettings.json was just written.
            var process = new StandIn("dotnet", api + " --urls http://127.0.0.1:" + port, port, Path.Combine(Dir, "api"));
            Http.BaseAddress = new Uri("http://127.0.0.1:" + port);
            return process;
        }

        protected async Task<JsonElement> Call(HttpMethod method, string url, HttpStatusCode expected)
        {
            var response = await Http.SendAsync(new HttpRequestMessage(method, url));
            string body = await response.Content.ReadAsStringAsync();
            // The body goes into the failure message, so a wrong status also shows what the API
            // answered.
            Assert.True(expected == response.StatusCode, response.StatusCode + " " + body);
            // Every response checked this way must have a JSON body, or parsing throws.
            return JsonDocument.Parse(body).RootElement;
        }
    }

    public class SpeechAPITests : SpeechAPITestBase
    {
        [Fact]
        public async Task TestGivesBadGatewayWithoutSpeechService()
        {
            // A free port with nothing listening plays the unreachable SpeechService.
            using (StartApi(StandIn.FreePort()))
            {
                var result = await Call(HttpMethod.Get, "/Call/Test", HttpStatusCode.BadGateway);
                Assert.Equal(119, result.GetProperty("resultCode").GetInt32());
            }
        }
    }

    /// <summary>
    /// The routes through the SpeechService, run under Mono, and both stand-ins, all on their own ports.
    /// </summary>
    public class SpeechAPIEndToEndTests : SpeechAPITestBase
    {
        private readonly StandIn _phonexia, _talvavan, _service, _api;

        public SpeechAPIEndToEndTests()
        {
            var audio = new byte[1600];
            new Random(3).NextBytes(audio);
            // Dir serves both as the Phonexia voiceprint folder and as the source of the Talvavan
            // call audio, so the same alice file is both the voiceprint and the audio it is
            // checked against.
            File.WriteAllBytes(Path.Combine(Dir, "alice"), audio);
            int phonexiaPort = StandIn.FreePort(), talvavanPort = StandIn.FreePort(), wcfPort = StandIn.FreePort();
            _phonexia = StandIn.Stub("phonexia.py", phonexiaPort, "--voiceprints " + Dir);
            _talvavan = StandIn.Stub("talvavan.py", talvavanPort, "--call 5:1,2 --audio 5:1=" + Path.Combine(Dir, "alice"));
            StandIn.CopySpeechService(Dir, wcfPort);
            string settings = Path.Combine(Dir, "settings.xml");
            // Points the copied settings at the Phonexia stub. This relies on settings.xml
            // containing localhost:8600, and it must happen before the service is started.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("localhost:8600", "localhost:" + phonexiaPort));
            _service = new StandIn("mono", "SpeechService.exe -debug -talvavan:localhost:" + talvavanPort, wcfPort, Dir);
            // The virtual directory is set to speech, and the test checks that routes answer both
            // with and without the /speech prefix.
            _api = StartApi(wcfPort, "speech");
        }

        public override void Dispose()
        {
            // Processes stop in the reverse order of starting, and only then does the base class
            // delete Dir.
            _api.Dispose();
            _service.Dispose();
            _talvavan.Dispose();
            _phonexia.Dispose();
            base.Dispose();
        }

        [Fact]
        public async Task RoutesAnswerThroughTheSpeechService()
        {
            Assert.Equal(0, (await Call(HttpMethod.Get, "/Call/Test", HttpStatusCode.OK)).GetProperty("resultCode").GetInt32());
            await Call(HttpMethod.Get, "/speech/Call/Test", HttpStatusCode.OK);

            await Call(HttpMethod.Post, "/Call/5/VerifyVoiceprint/1", HttpStatusCode.OK);
            // Call 6 is not one the Talvavan stub was given, so starting verification on it is
            // refused with 400.
            var unknown = await Call(HttpMethod.Post, "/Call/6/VerifyVoiceprint/1?maxRetries=0", HttpStatusCode.BadRequest);
            Assert.Equal(103, unknown.GetProperty("resultCode").GetInt32());

            JsonElement check = default;
            // The i == 0 guard matters because check starts as a default JsonElement, on which
            // GetProperty throws. The loop polls up to 50 times, 100 ms apart, until the full 0.2
            // has been processed.
            for (int i = 0; i < 50 && (i == 0 || check.GetProperty("utteranceLength").GetSingle() < 0.2f); i++)
            {
                Thread.Sleep(100);
                check = await Call(HttpMethod.Get, "/Call/5/VerifyVoiceprint/1?voiceprintid=alice", HttpStatusCode.OK);
            }
            Assert.Equal(0.2f, check.GetProperty("utteranceLength").GetSingle());
            Assert.Equal(1f, check.GetProperty("confidenceLevel").GetSingle());

            await Call(HttpMethod.Delete, "/Call/5/VerifyVoiceprint/1", HttpStatusCode.OK);
        }
    }
}

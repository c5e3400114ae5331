using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Libraries.Tests;
using QuadaZa;
using SpeechClient.Phonexia;
using SpeechServiceReference;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpeechService.Tests
{
    /// <summary>
    /// The speech service with both stand-ins on their own ports; its WCF host listens on the
    /// address of this project's App.config.
    /// </summary>
    public class SpeechServiceTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly int _phonexiaPort = StandIn.FreePort();
        private readonly StandIn _phonexia;
        /// <summary>
        /// Seed 2 gives a fixed 1600-byte sample. It serves both as alice's voiceprint and, written
        /// as call.raw, as the call audio, so alice matches fully.
        /// </summary>
        private readonly byte[] _audio = new byte[1600];

        public SpeechServiceTests()
        {
            Directory.CreateDirectory(_dir);
            new Random(2).NextBytes(_audio);
            File.WriteAllBytes(Path.Combine(_dir, "alice"), _audio);
            // bob is 800 zero bytes and scores near zero against the random audio.
            File.WriteAllBytes(Path.Combine(_dir, "bob"), new byte[800]);
            _phonexia = StandIn.Stub("phonexia.py", _phonexiaPort, "--user admin --password secret --voiceprints " + _dir);
        }

        public void Dispose()
        {
            _phonexia.Dispose();
            Directory.Delete(_dir, true);
        }

        private SpeechServiceSettings Settings(int talvavanPort, string password = "secret")
        {
            var settings = new SpeechServiceSettings
            {
                ServiceSettings = new ServiceSettings { Talvavan = "127.0.0.1", TalvavanPort = talvavanPort, LogPath = Path.Combine(_dir, "log") }
            };
            settings.SpeechClientSettings.Add(new PhonexiaClientSettings
            {
                ClientId = "Test",
                APIAddress = "http://127.0.0.1:" + _phonexiaPort + "/",
                RTPAddress = "127.0.0.1",
                APIUsername = "admin",
                APIPassword = password
            });
            return settings;
        }

        private static Program StartProgram(SpeechServiceSettings settings)
        {
            var program = new Program(null, settings);
            program.Start();
            return program;
        }

        private static void WaitFor(Func<bool> condition)
        {
            bool done = false;
            // Tries up to 100 times, 50 ms apart (about 5 s). The assignment keeps the last
            // result, so the assert fails when the condition never held.
            for (int i = 0; i < 100 && !(done = condition()); i++) Thread.Sleep(50);
            Assert.True(done);
        }

        [Fact]
        public void VoiceprintVerificationRunsOnTheAudioTalvavanSends()
        {
            int talvavanPort = StandIn.FreePort();
            File.WriteAllBytes(Path.Combine(_dir, "call.raw"), _audio);
            using (StandIn.Stub("talvavan.py", talvavanPort, "--call 5:1,2 --audio 5:1=" + Path.Combine(_dir, "call.raw")))
            {
                var program = StartProgram(Settings(talvavanPort));
                try
                {
                    var engine = program.SpeechEngine;
                    var wcf = new SpeechServiceWCF(engine);
                    // The engine must first connect to the Talvavan stub and then learn its calls
                    // through DoEvents. Until then, call 5 answers UnknownObject.
                    WaitFor(() => engine.SocketHandler.HasSocket);
                    WaitFor(() => { engine.SocketHandler.DoEvents(); return wcf.StartVoiceprintVerificationForCall(5, 1) != ResultCode.UnknownObject; });
                    // The loop's successful call has already started verification on call 5
                    // channel 1, so starting it again reports ObjectInUse. Call 6 and channel 3 of
                    // call 5 are unknown.
                    Assert.Equal(ResultCode.ObjectInUse, wcf.StartVoiceprintVerificationForCall(5, 1));
                    Assert.Equal(ResultCode.UnknownObject, wcf.StartVoiceprintVerificationForCall(6, 1));
                    Assert.Equal(ResultCode.UnknownObject, wcf.StartVoiceprintVerificationForCall(5, 3));

                    CheckVoiceprintResult result = null;
                    // 1600 bytes reported as 0.2 means 8000 bytes per second. Polling until 0.2
                    // ensures all the audio has arrived before the scores are checked.
                    WaitFor(() => wcf.CheckVoiceprintVerificationForCall(5, 1, "alice", ref result) == ResultCode.Success && result.UtteranceLength >= 0.2f);
                    Assert.Equal(1f, result.ConfidenceLevel);
                    Assert.Equal(0.2f, result.UtteranceLength);
                    Assert.Equal(ResultCode.Success, wcf.CheckVoiceprintVerificationForCall(5, 1, "bob", ref result));
                    Assert.True(result.ConfidenceLevel < 0.1f);
                    // A voiceprint with no file gives Failed, while a channel whose verification
                    // was never started gives UnknownObject.
                    Assert.Equal(ResultCode.Failed, wcf.CheckVoiceprintVerificationForCall(5, 1, "carol", ref result));
                    Assert.Equal(ResultCode.UnknownObject, wcf.CheckVoiceprintVerificationForCall(5, 2, "alice", ref result));

                    // Stop succeeds once. After that, both Stop and Check treat the channel as
                    // unknown, and the stop is written to the log file.
                    Assert.Equal(ResultCode.Success, wcf.StopVoiceprintVerificationForCall(5, 1));
                    Assert.Equal(ResultCode.UnknownObject, wcf.StopVoiceprintVerificationForCall(5, 1));
                    Assert.Equal(ResultCode.UnknownObject, wcf.CheckVoiceprintVerificationForCall(5, 1, "alice", ref result));
                    Assert.Contains("Voiceprint verification stopped for call 5 channel 1", File.ReadAllText(Path.Combine(_dir, "log")));
                }
                finally
                {
                    // The engine is stopped before the program, and doing this in finally shuts
                    // both down even when an assert fails.
                    program.SpeechEngine.Stop();
                    program.Stop();
                }
            }
        }

        [Fact]
        public void WcfClientReachesTheHostedService()
        {
            var program = StartProgram(Settings(StandIn.FreePort()));
            // The address is fixed and uses no security, matching the host's configured endpoint
            // rather than a free port.
            var factory = new ChannelFactory<QuadaZa.ISpeechService>(new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:18731/SpeechService");
            try
            {
                var channel = factory.CreateChannel();
                Assert.Equal(ResultCode.Success, channel.Test());
                // Nothing listens on the Talvavan port, so verification cannot start, and Check
                // and Stop find no such channel.
                Assert.Equal(ResultCode.NoTalvavanConnection, channel.StartVoiceprintVerificationForCall(5, 1));
                // result is passed by ref and starts with a non-default value; only the returned
                // code is asserted.
                var result = new CheckVoiceprintResult { ConfidenceLevel = 7 };
                Assert.Equal(ResultCode.UnknownObject, channel.CheckVoiceprintVerificationForCall(5, 1, "alice", ref result));
                Assert.Equal(ResultCode.UnknownObject, channel.StopVoiceprintVerificationForCall(5, 1));
            }
            finally
            {
                factory.Close();
                program.SpeechEngine.Stop();
                program.Stop();
            }
        }

        [Fact]
        public void TestLogsInWithTheConfiguredCredentials()
        {
            new Program(null, Settings(0));
            // Neither engine is started. Test logs in to the Phonexia stub with the configured
            // credentials and gives Success for the right password and Failed for a wrong one.
            Assert.Equal(ResultCode.Success, new SpeechEngine(Settings(0)).Test());
            Assert.Equal(ResultCode.Failed, new SpeechEngine(Settings(0, "wrong")).Test());
        }

        [Fact]
        public void SocketHandlerFollowsTalvavansActiveCallsAndAsksForRtp()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
            // settings.
            var talvavan = new TcpListener(IPAddress.Loopback, 0);
            talvavan.Start();
            var program = new Program(null, Settings(((IPEndPoint)talvavan.LocalEndpoint).Port));
            // The Program only supplies its settings. A separate engine is started and driven by
            // hand.
            var engine = new SpeechEngine(program.SpeechServiceSettings);
            engine.Start();
            try
            {
                // Blocks until the started engine connects to the listener.
                using (var socket = talvavan.AcceptTcpClient())
                {
                    // AutoFlush sends each line to the engine as soon as it is written.
                    var writer = new StreamWriter(socket.GetStream()) { AutoFlush = true };
                    var reader = new StreamReader(socket.GetStream());
                    // Talvavan's active calls arrive as one XML dictionary per line, here a single
                    // entry for key 7 with value 1,2.
                    writer.WriteLine("<Dictionary><Entry Key=\"7\" Value=\"1,2\" /></Dictionary>");
                    WaitFor(() => { engine.SocketHandler.DoEvents(); return engine.StartVoiceprintVerification(7, 1) == ResultCode.Success; });
                    // Starting verification makes the engine send Talvavan a line that names the
                    // call, the channel, and its RTP address and port.
                    string start = reader.ReadLine();
                    Assert.StartsWith("<Dictionary><Entry Key=\"CallId\" Value=\"7\" /><Entry Key=\"Channel\" Value=\"1\" /><Entry Key=\"Address\" Value=\"127.0.0.1\" /><Entry Key=\"Port\" Value=\"", start);
                    Assert.DoesNotContain("Value=\"0\"", start);

                    // An empty dictionary removes call 7, so starting it turns into UnknownObject.
                    writer.WriteLine("<Dictionary></Dictionary>");
                    WaitFor(() => { engine.SocketHandler.DoEvents(); return engine.StartVoiceprintVerification(7, 1) == ResultCode.UnknownObject; });
                    // DoEvents must get past a line that is not XML without throwing.
                    writer.WriteLine("not xml");
                    engine.SocketHandler.DoEvents();

                    // Stop still succeeds for the verification started earlier, even though the
                    // call has left the list, and it sends the same line with port 0.
                    Assert.Equal(ResultCode.Success, engine.StopVoiceprintVerification(7, 1));
                    Assert.Equal("<Dictionary><Entry Key=\"CallId\" Value=\"7\" /><Entry Key=\"Channel\" Value=\"1\" /><Entry Key=\"Address\" Value=\"127.0.0.1\" /><Entry Key=\"Port\" Value=\"0\" /></Dictionary>", reader.ReadLine());
                }
                // The engine notices that the accepted socket was closed, and after that nothing
                // can start.
                WaitFor(() => !engine.SocketHandler.HasSocket);
                Assert.Equal(ResultCode.NoTalvavanConnection, engine.StartVoiceprintVerification(7, 1));
            }
            finally
            {
                engine.Stop();
                talvavan.Stop();
            }
        }

        [Fact]
        public void CommandLineNeedsTalvavanAndOneModeAndReachesTheGivenPort()
        {
            int wcfPort = StandIn.FreePort();
            StandIn.CopySpeechService(_dir, wcfPort);
            // The copied service gets this WCF port, and settings.xml is removed, so the runs
            // below go without it.
            File.Delete(Path.Combine(_dir, "settings.xml"));
            // Without -talvavan the service refuses to run, and -install together with -debug is
            // also refused. The comparison uses the exact trimmed stdout.
            Assert.Equal("Invalid command line (Talvavan path is missing)!", Run("-debug"));
            Assert.Equal("Invalid command line!", Run("-debug -install -talvavan:127.0.0.1"));

            var talvavan = new TcpListener(IPAddress.Loopback, 0);
            talvavan.Start();
            int port = ((IPEndPoint)talvavan.LocalEndpoint).Port;
            // Given a reachable Talvavan address, the service connects to that port, which the
            // listener sees as a pending connection.
            using (new StandIn("mono", "SpeechService.exe -debug -talvavan:127.0.0.1:" + port, wcfPort, _dir))
            {
                WaitFor(() => talvavan.Pending());
            }
            talvavan.Stop();
        }

        private string Run(string arguments)
        {
            // Stdout is read to the end before waiting for exit, so a full output pipe cannot
            // block the child while the test waits.
            var process = Process.Start(new ProcessStartInfo("mono", "SpeechService.exe " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = _dir,
                RedirectStandardOutput = true
            });
            string output = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return output;
        }
    }
}

using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SpeechClient.Models;
using SpeechClient.Phonexia;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>
    /// The Phonexia client against stubs/phonexia.py on its own port.
    /// </summary>
    public class PhonexiaSpeechClientTests : IDisposable
    {
        /// <summary>
        /// A random folder name gives each instance its own voiceprint folder.
        /// </summary>
        private readonly string _voiceprints = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly int _port = StandIn.FreePort();
        private readonly StandIn _engine;
        /// <summary>
        /// 1600 bytes are sent below as ten 160-byte RTP payloads. The expected utterance of 0.2
        /// means the engine counts 8000 bytes as one second.
        /// </summary>
        private readonly byte[] _alice = new byte[1600];

        public PhonexiaSpeechClientTests()
        {
            Directory.CreateDirectory(_voiceprints);
            // Seed 1 makes alice's voiceprint identical on every run, while bob stays all zeros,
            // so the two score far apart against the sent audio.
            new Random(1).NextBytes(_alice);
            File.WriteAllBytes(Path.Combine(_voiceprints, "alice"), _alice);
            File.WriteAllBytes(Path.Combine(_voiceprints, "bob"), new byte[1600]);
            _engine = StandIn.Stub("phonexia.py", _port, "--user admin --password secret --voiceprints " + _voiceprints);
        }

        public void Dispose()
        {
            _engine.Dispose();
            Directory.Delete(_voiceprints, true);
        }

        /// <summary>
        /// The defaults match the stub's arguments. A null port falls back to this instance's stub,
        /// and any other port reaches a second stub.
        /// </summary>
        private PhonexiaSpeechClient Client(string password = "secret", int? port = null, bool ignoreVersion = false)
        {
            return new PhonexiaSpeechClient(new PhonexiaClientSettings
            {
                ClientId = "Test",
                APIAddress = "http://127.0.0.1:" + (port ?? _port),
                RTPAddress = "127.0.0.1",
                APIUsername = "admin",
                APIPassword = password,
                IgnoreVersion = ignoreVersion
            });
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            var error = await Assert.ThrowsAsync<SpeechClientException>(() => Client("wrong").Login());
            Assert.Equal("Invalid username or password", error.Message);
            // A fresh client with the wrong password also fails on GetServerInfo, without calling
            // Login first.
            await Assert.ThrowsAsync<SpeechClientException>(() => Client("wrong").GetServerInfo());
        }

        [Fact]
        public async Task ServerVersionMustBe310UnlessIgnored()
        {
            var client = Client();
            await client.Login();
            var info = await client.GetServerInfo();
            Assert.Equal(SpeechClientType.PhonexiaSPE3_10, info.Type);
            Assert.Equal("3.10.4", info.Version);

            int otherPort = StandIn.FreePort();
            // This second stub runs on another free port, reports 4.0.1 and has no voiceprints.
            // Login succeeds there, so the version is refused by GetServerInfo and not by Login.
            using (StandIn.Stub("phonexia.py", otherPort, "--user admin --password secret --server-version 4.0.1"))
            {
                client = Client(port: otherPort);
                await client.Login();
                await Assert.ThrowsAsync<SpeechClientException>(() => client.GetServerInfo());
                client = Client(port: otherPort, ignoreVersion: true);
                await client.Login();
                Assert.Equal("4.0.1", (await client.GetServerInfo()).Version);
            }
        }

        [Fact]
        public async Task StreamVerifiesTheAudioItReceivedAgainstVoiceprints()
        {
            var client = Client();
            await client.Login();
            var start = await client.StartStream(new SpeechClientStreamVPTask());
            Assert.Equal("127.0.0.1", start.ServerAddress);
            string taskId = Assert.Single(start.Tasks).TaskId;
            Assert.False(string.IsNullOrEmpty(taskId));

            using (var rtp = new UdpClient())
            {
                // Offsets 0, 160, …, 1440 give ten packets of 172 bytes each: a zeroed 12-byte RTP
                // header followed by the next 160 bytes of alice.
                for (int offset = 0; offset < _alice.Length; offset += 160)
                {
                    var packet = new byte[172];
                    Array.Copy(_alice, offset, packet, 12, 160);
                    rtp.Send(packet, packet.Length, start.ServerAddress, start.Port);
                }
            }
            SpeechClientVBSResult alice = null;
            // Polls up to 50 times, 50 ms apart (about 2.5 s), until the engine reports the full
            // 0.2, because UDP packets are processed asynchronously.
            for (int i = 0; i < 50 && (alice == null || alice.Utterence < 0.2m); i++)
            {
                Thread.Sleep(50);
                alice = await client.GetVBSStreamResult(taskId, "alice");
            }
            Assert.Equal(0.2m, alice.Utterence);
            Assert.Equal(1m, alice.Score);
            Assert.Equal("alice", alice.VoiceprintID);
            Assert.True((await client.GetVBSStreamResult(taskId, "bob")).Score < 0.1m);

            var unknown = await Assert.ThrowsAsync<SpeechClientException>(() => client.GetVBSStreamResult(taskId, "carol"));
            Assert.Equal("Voiceprint not found", unknown.Message);

            // Once the stream is closed, its task's results are gone, and closing the same stream
            // a second time throws.
            await client.CloseStream(start.Stream);
            await Assert.ThrowsAsync<SpeechClientException>(() => client.GetVBSStreamResult(taskId, "alice"));
            await Assert.ThrowsAsync<SpeechClientException>(() => client.CloseStream(start.Stream));
        }
    }
}

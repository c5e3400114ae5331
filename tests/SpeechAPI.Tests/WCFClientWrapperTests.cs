using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Libraries.Tests;
using QuadaZa;
using SpeechServiceReference;
using Xunit;

namespace SpeechAPI.Tests
{
    /// <summary>
    /// The client wrapper against the SpeechService under Mono, reached through a relay that turns
    /// away as many connections as a test asks, as a service that is briefly down does.
    /// </summary>
    public class WCFClientWrapperTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly int _wcfPort = StandIn.FreePort();
        private readonly TcpListener _relay = new TcpListener(IPAddress.Loopback, 0);
        private readonly StandIn _service;
        private int _refusals;

        public WCFClientWrapperTests()
        {
            Directory.CreateDirectory(_dir);
            StandIn.CopySpeechService(_dir, _wcfPort);
            _service = new StandIn("mono", "SpeechService.exe -debug -talvavan:localhost:" + StandIn.FreePort(), _wcfPort, _dir);
            _relay.Start();
            Task.Run(Relay);
        }

        public void Dispose()
        {
            _relay.Stop();
            _service.Dispose();
            Directory.Delete(_dir, true);
        }

        private async Task Relay()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _relay.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                if (Interlocked.Decrement(ref _refusals) >= 0)
                {
                    client.Close();
                    continue;
                }
                var service = new TcpClient("127.0.0.1", _wcfPort);
                _ = client.GetStream().CopyToAsync(service.GetStream()).ContinueWith(t => service.Close());
                _ = service.GetStream().CopyToAsync(client.GetStream()).ContinueWith(t => client.Close());
            }
        }

        [Fact]
        public void ConnectsPastRefusedAttemptsAndReleasesTheClientItReplaces()
        {
            var wrapper = new WCFClientWrapper<SpeechServiceClient, ISpeechService, object>(
                "net.tcp://localhost:" + ((IPEndPoint)_relay.LocalEndpoint).Port + "/SpeechService");

            // The first attempt is turned away; a later attempt of the same call gets through.
            Interlocked.Exchange(ref _refusals, 1);
            Assert.Equal(WCFClientWrapper.VerifyClientResult.Created, wrapper.VerifyClient(false));

            var first = wrapper.Client;
            Assert.Equal(WCFClientWrapper.VerifyClientResult.Created, wrapper.VerifyClient(true));
            Assert.Equal(CommunicationState.Closed, first.State);

            // After the client closes, reconnecting goes on past a whole round of five refused attempts.
            wrapper.AutoReconnect = true;
            var second = wrapper.Client;
            Interlocked.Exchange(ref _refusals, 5);
            second.Abort();
            for (int i = 0; i < 300 && wrapper.Client == second; i++) Thread.Sleep(100);
            Assert.Equal(CommunicationState.Opened, wrapper.Client.State);
        }
    }
}

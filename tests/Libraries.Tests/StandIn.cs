using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Libraries.Tests
{
    /// <summary>
    /// Starts a stand-in of stubs/ (or another program) on the given port and stops it on Dispose.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Process _process;

        public StandIn(string fileName, string arguments, int port, string workingDirectory = null)
        {
            _process = Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = workingDirectory ?? Root,
                RedirectStandardInput = true
            });
            for (int i = 0; i < 150 && !_process.HasExited; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException(fileName + " " + arguments + " did not open port " + port);
        }

        public static StandIn Stub(string script, int port, string arguments)
        {
            return new StandIn("python3", Path.Combine("stubs", script) + " --port " + port + " " + arguments, port);
        }

        /// <summary>
        /// The checkout's root: the first folder above the tests that holds stubs/.
        /// </summary>
        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>
        /// The build output folder of a part, in the configuration the tests were built in.
        /// </summary>
        public static string BuildOutput(string part, string framework)
        {
            string configuration = Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)));
            return Path.Combine(Root, part, "bin", configuration, framework);
        }

        /// <summary>
        /// Copies the built SpeechService (004) into dir, with its WCF host on the given port.
        /// </summary>
        public static void CopySpeechService(string dir, int wcfPort)
        {
            foreach (var file in Directory.GetFiles(BuildOutput("004_SpeechService", "net48")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            }
            string config = Path.Combine(dir, "SpeechService.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("localhost:8731", "localhost:" + wcfPort));
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit();
        }
    }
}

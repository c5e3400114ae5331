/*
 * Keeps one line-based TCP connection to Talvavan open and hands what it receives to the speech
 * engine. The constructor starts a background thread running Run. Run connects, queues each
 * received line and, when the connection ends or fails, clears _socket, waits and tries again
 * until Close. DoEvents runs on the caller's thread and empties the queue into
 * SpeechEngine.ApplyActiveCalls. Send writes through the writer of the current connection.
 * _socket, _writer and _closed are shared between the reader thread and callers on other threads.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace SpeechService
{
    /// <summary>
    /// The connection to Talvavan: one XML document per line each way. Connects in the background
    /// and retries while not connected; received lines wait until DoEvents hands them to the engine.
    /// </summary>
    public class SocketHandler
    {
        /// <summary>
        /// Pause between connection attempts, in milliseconds, so a missing peer is retried about
        /// every three seconds plus the connect time.
        /// </summary>
        private const int RetryDelay_ms = 3000;
        private readonly SpeechEngine _engine;
        private readonly string _host;
        private readonly int _port;
        /// <summary>
        /// The reader thread fills this queue and DoEvents drains it from another thread, hence a
        /// concurrent queue.
        /// </summary>
        private readonly ConcurrentQueue<string> _received = new ConcurrentQueue<string>();
        private readonly object _sendLock = new object();
        private TcpClient _socket;
        private StreamWriter _writer;
        /// <summary>
        /// Marked volatile so that Run's loop sees the write made by Close on another thread.
        /// </summary>
        private volatile bool _closed;

        public SocketHandler(SpeechEngine engine, string host, int port)
        {
            _engine = engine;
            _host = host;
            _port = port;
            new Thread(Run) { IsBackground = true, Name = "Talvavan socket" }.Start();
        }

        public bool HasSocket
        {
            get { return _socket != null; }
        }

        private void Run()
        {
            // Only the first failure in a run of failed attempts is logged; a successful
            // connection resets this, so the next outage is logged again.
            bool reported = false;
            while (!_closed)
            {
                try
                {
                    using (var socket = new TcpClient(_host, _port))
                    using (var reader = new StreamReader(socket.GetStream()))
                    {
                        // _writer is assigned before _socket, so HasSocket turns true only after
                        // this connection has a writer.
                        _writer = new StreamWriter(socket.GetStream()) { AutoFlush = true };
                        _socket = socket;
                        _engine.Log("Connected to Talvavan {0}:{1}", _host, _port);
                        reported = false;
                        string line;
                        // ReadLine returns null when Talvavan closes the stream, which ends the
                        // read loop; the loop then logs and reconnects.
                        while ((line = reader.ReadLine()) != null)
                        {
                            _received.Enqueue(line);
                        }
                    }
                    _engine.Log("Talvavan closed the connection");
                }
                catch (Exception ex)
                {
                    if (!reported && !_closed)
                    {
                        _engine.Log("No connection to Talvavan {0}:{1}: {2}", _host, _port, ex.Message);
                        reported = true;
                    }
                }
                // Reached after both a clean close and a failure, so HasSocket reads false for the
                // whole time it is reconnecting.
                _socket = null;
                if (!_closed)
                {
                    Thread.Sleep(RetryDelay_ms);
                }
            }
        }

        /// <summary>
        /// Applies the lines received since the last call.
        /// </summary>
        public void DoEvents()
        {
            string line;
            while (_received.TryDequeue(out line))
            {
                _engine.ApplyActiveCalls(line);
            }
        }

        public void Send(string xml)
        {
            lock (_sendLock)
            {
                _writer.WriteLine(xml);
            }
        }

        public void Close()
        {
            _closed = true;
            // _closed is set first, so the exception that closing raises in the blocked ReadLine
            // is not logged, and Run exits without sleeping.
            _socket?.Close();
        }
    }
}

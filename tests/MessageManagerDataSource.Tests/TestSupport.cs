/*
 * Shared test support. Wait.For is the polling loop behind every wait in the tests. RecordingHost
 * stands in for a host of the in-process data source and keeps each message passed to it.
 * DataSourceFixture starts that data source once for the "DataSource" collection. Receiver is a
 * TCP client that collects bytes on a background thread. HostProcess runs the example host under
 * Mono in a folder of its own and collects its output and log. When their waits time out, the
 * helpers return what they have instead of failing, so the assertion that follows reports the
 * difference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DM.Library.Domain.Interfaces;
using MessageManagerDataSource;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>Polls a condition until it holds or the time runs out.</summary>
    public static class Wait
    {
        /// <summary>
        /// The condition is checked before the deadline, so one that already holds returns at once
        /// without sleeping. After that it is polled every 50 ms until the deadline passes. With
        /// the default 10 seconds that is about 200 checks. Callers often assign a result inside
        /// the condition to keep the last value they computed.
        /// </summary>
        public static bool For(Func<bool> condition, int seconds = 10)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }

    /// <summary>A host that keeps every message the data source gives it, and fails on the type HostFails.</summary>
    public class RecordingHost : IScriptingManagerHost
    {
        /// <summary>
        /// Each entry is sender, type, body. The list is locked because the data source adds
        /// entries from its own threads while tests read it.
        /// </summary>
        private readonly List<string[]> _messages = new List<string[]>();

        public void CreateMessage(string receivedFrom, string messageType, string body)
        {
            // Throws before recording, so HostFails never appears in Messages.
            if (messageType == "HostFails") throw new InvalidOperationException("the host failed");
            lock (_messages) _messages.Add(new[] { receivedFrom, messageType, body });
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can query it while new messages arrive.
        /// </summary>
        public string[][] Messages { get { lock (_messages) return _messages.ToArray(); } }

        /// <summary>The bodies received under a type, once there are at least count of them.</summary>
        public string[] Bodies(string type, int count = 1)
        {
            string[] bodies = null;
            // The last snapshot is returned even if the ten-second wait ran out with fewer than
            // count bodies.
            Wait.For(() => (bodies = Messages.Where(m => m[1] == type).Select(m => m[2]).ToArray()).Length >= count);
            return bodies;
        }
    }

    /// <summary>
    /// The one DataSource of the test process, started as a host starts it, with the test plug-ins
    /// and one store-and-forward node (Saved, 127.0.0.9). Its ports stay bound until the process ends.
    /// </summary>
    public class DataSourceFixture : IDisposable
    {
        public readonly RecordingHost Host = new RecordingHost();
        public readonly DataSource DataSource = new DataSource();
        /// <summary>
        /// Field initializers run in order, so Root comes from the DataSource created on the line
        /// above.
        /// </summary>
        public readonly string Root = DataSource.GetRootMessageFolder();

        public DataSourceFixture()
        {
            // Removes the dot-named state folders (.Undefined, .Exception, .Outgoing and others)
            // left by earlier runs, so file counts start from nothing.
            foreach (var dir in Directory.GetDirectories(Root, ".*")) Directory.Delete(dir, true);
            // The plug-ins and the node list must be in place before Initialize reads them.
            Directory.CreateDirectory(Root + "MessageDefinitions");
            File.Copy(Root + "TestPlugins.dll", Root + "MessageDefinitions/TestPlugins.dll", true);
            File.WriteAllText(Root + "MessageNodes.xml", "<ArrayOfNode><Node Name=\"Saved\" IpAddress=\"127.0.0.9\" EnableStoreAndForward=\"true\" /></ArrayOfNode>");
            DataSource.Initialize(Host);
            DataSource.Start();
            // Tests may only start sending once the writer, the reader and the handler thread
            // exist; if they don't appear within ten seconds, the fixture fails.
            Assert.True(Wait.For(() => DataSource.MessageWriter.ActiveConnections != null && DataSource.MessageReader.ActiveConnections != null && ScriptHandlerService.ThreadRunning != null));
        }

        public void Dispose()
        {
            // As a collection fixture this runs once, after every test in the collection has
            // finished.
            DataSource.Stop();
        }
    }

    /// <summary>
    /// Binds the name "DataSource" to one shared DataSourceFixture. xUnit runs the classes in a
    /// collection one after another, not in parallel.
    /// </summary>
    [CollectionDefinition("DataSource")]
    public class DataSourceCollection : ICollectionFixture<DataSourceFixture> { }

    /// <summary>A TCP client on a loopback address of its choice that collects what a port sends it.</summary>
    public class Receiver : IDisposable
    {
        private readonly TcpClient _client;
        private readonly List<byte> _bytes = new List<byte>();

        /// <summary>
        /// Binds the local end to the given loopback address on a free port, so the server sees
        /// that address as the client's; ManagerContext keys its queues by it.
        /// </summary>
        public Receiver(int port, string localAddress = "127.0.0.1")
        {
            _client = new TcpClient(new IPEndPoint(IPAddress.Parse(localAddress), 0));
            _client.Connect(IPAddress.Loopback, port);
            // A background thread, so a reader that is still blocked doesn't keep the test process
            // alive.
            new Thread(Read) { IsBackground = true }.Start();
        }

        public bool Closed { get; private set; }

        private void Read()
        {
            var buffer = new byte[65536];
            try
            {
                int read;
                // Read returns 0 when the server closes the connection. Closing the client in
                // Dispose ends the loop with an exception, which is swallowed. Either way, Closed
                // is set afterwards.
                while ((read = _client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                    lock (_bytes) _bytes.AddRange(buffer.Take(read));
            }
            catch (Exception) { }
            Closed = true;
        }

        public byte[] Bytes { get { lock (_bytes) return _bytes.ToArray(); } }

        /// <summary>The NUL-ended messages received so far, keep-alives left out.</summary>
        public string[] Messages
        {
            get
            {
                // The last part after the final NUL is incomplete or empty and is dropped. For
                // example, "a\0b\0c" gives "a" and "b".
                string[] parts = Encoding.ASCII.GetString(Bytes).Split('\0');
                return parts.Take(parts.Length - 1).Where(m => !m.Contains("KEEPALIVE")).ToArray();
            }
        }

        /// <summary>Waits until at least count messages have come.</summary>
        public string[] WaitMessages(int count, int seconds = 10)
        {
            // On timeout this returns the messages received so far, which may be fewer than count.
            Wait.For(() => Messages.Length >= count, seconds);
            return Messages;
        }

        public void Send(byte[] data) { _client.GetStream().Write(data, 0, data.Length); }

        public void Dispose() { _client.Close(); }
    }

    /// <summary>
    /// The example host run as a process under Mono in a folder of its own under the test's bin
    /// folder, with its own settings, the test plug-ins, and the nodes it is given.
    /// </summary>
    public class HostProcess : IDisposable
    {
        /// <summary>
        /// Interlocked.Add returns the new value, so the first host gets ports 3202 and 3203 and
        /// the next 3204 and 3205; hosts in one test process never share a port.
        /// </summary>
        private static int _nextPort = 3200;
        private readonly Process _process;
        private readonly List<string> _output = new List<string>();
        private readonly List<string> _log = new List<string>();
        public readonly string Folder;
        public readonly int IncomingPort;
        public readonly int OutgoingPort;

        public HostProcess(Dictionary<string, string> settings, string folder = null, string nodes = "<ArrayOfNode />")
        {
            IncomingPort = Interlocked.Add(ref _nextPort, 2);
            OutgoingPort = IncomingPort + 1;
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // A new folder under bin/hosts unless a folder is passed in, as the restart tests do.
            // The trailing "/" lets the file names below be appended directly.
            Folder = folder ?? Path.Combine(bin, "hosts", Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Folder + "MessageDefinitions");
            foreach (var file in new[] { "ExampleHost.exe", "MessageManagerDataSource.dll", "BitFactory.Logging.dll", "DM.Library.dll", "Newtonsoft.Json.dll" })
                File.Copy(Path.Combine(bin, file), Folder + file, true);
            File.Copy(Path.Combine(bin, "TestPlugins.dll"), Folder + "MessageDefinitions/TestPlugins.dll", true);
            File.WriteAllText(Folder + "MessageNodes.xml", nodes);

            // Base settings for every host: its two ports, keep-alives every second, and the
            // Disabled and SlowStop types switched off. Entries in settings replace these by key
            // or add to them.
            var all = new Dictionary<string, string> {
                { "IncomingMessagePortNumber", IncomingPort.ToString() },
                { "OutgoingMessagePortNumber", OutgoingPort.ToString() },
                { "SendKeepAliveInSeconds", "1" }, { "Disabled", "disable" }, { "SlowStop", "disable" } };
            foreach (var s in settings) all[s.Key] = s.Value;
            File.WriteAllText(Folder + "ExampleHost.exe.config", "<configuration><appSettings>" +
                string.Concat(all.Select(s => string.Format("<add key=\"{0}\" value=\"{1}\" />", s.Key, s.Value))) +
                "</appSettings></configuration>");

            var info = new ProcessStartInfo("mono", "ExampleHost.exe")
            {
                WorkingDirectory = Folder, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // Makes Mono match file paths without regard to case or separator style.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            _process = Process.Start(info);
            // Standard output holds the host's printed message lines and standard error holds its
            // log. The handlers are attached before reading begins, and the null that marks the
            // end of a stream is skipped.
            _process.OutputDataReceived += (o, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            _process.ErrorDataReceived += (o, e) => { if (e.Data != null) lock (_log) _log.Add(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Startup counts as done once the writer is listening; up to 30 seconds are allowed,
            // and on failure the log is included in the message.
            Assert.True(WaitLog("MessageWriter: Listening for new connection", 30), "the host did not start: " + string.Join("\n", Log));
        }

        public string[] Output { get { lock (_output) return _output.ToArray(); } }

        public string[] Log { get { lock (_log) return _log.ToArray(); } }

        public bool WaitLog(string text, int seconds = 10)
        {
            return Wait.For(() => Log.Any(l => l.Contains(text)), seconds);
        }

        public string[] WaitOutput(int count, int seconds = 10)
        {
            Wait.For(() => Output.Length >= count, seconds);
            return Output;
        }

        public void Type(string line) { _process.StandardInput.WriteLine(line); }

        /// <summary>Types quit and waits for the process to end; false if it does not.</summary>
        public bool Quit(int seconds = 30)
        {
            Type("quit");
            // WaitForExit takes milliseconds, hence the multiplication.
            return _process.WaitForExit(seconds * 1000);
        }

        public void Dispose()
        {
            // Kills a host that is still running, for example after a failed test. The folder is
            // kept, which is what lets a restart test reuse it.
            if (!_process.HasExited) _process.Kill();
        }
    }
}

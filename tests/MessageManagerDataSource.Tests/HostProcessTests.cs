/*
 * Runs the example host as a separate Mono process for each test and checks it from outside. Each
 * test sends to the host's incoming port, reads what it prints on standard output (a line of
 * sender, type and body per message) and on standard error (its log), and looks at files it leaves
 * in dot-named folders inside its host folder. Receivers on the outgoing port check what the host
 * sends on. The restart tests quit a first host and start a second HostProcess on the same folder,
 * so files written before the quit are read at the next start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ELBELIA.Common.Client;
using MessageManagerDataSource.Common;
using MessageManagerDataSource.Common.Domain;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>Jobs that need settings of their own or a restart: the example host run as a process.</summary>
    public class HostProcessTests
    {
        /// <summary>
        /// Empty overrides, so the host runs on HostProcess's base settings alone and
        /// JsonMessageReceiver keeps the host's default; these tests send JSON bodies typed by
        /// their messageType field.
        /// </summary>
        private static readonly Dictionary<string, string> Json = new Dictionary<string, string>();
        /// <summary>
        /// With JsonMessageReceiver off, a message is typed by its length or by a catch-all type
        /// instead of by a JSON field; see FixedLengthMessagesAreTypedByLengthOrTheCatchAll.
        /// </summary>
        private static readonly Dictionary<string, string> Fixed = new Dictionary<string, string> { { "JsonMessageReceiver", "false" } };

        /// <summary>
        /// Opens a new connection for each text and sends no terminator (the false argument, which
        /// IncomingTests uses to split one message across writes); the pause keeps consecutive
        /// sends apart in time before the next one starts.
        /// </summary>
        private static void SendRaw(HostProcess host, string text)
        {
            new MessageClient().Send("127.0.0.1", host.IncomingPort, text, false);
            Thread.Sleep(300);
        }

        [Fact]
        public void ExampleHostPrintsMessagesSendsTypedLinesAndQuits()
        {
            // The Receiver connects to the outgoing port, which lets the host print incoming
            // messages and send typed console lines to a client.
            using (var host = new HostProcess(Json))
            using (var client = new Receiver(host.OutgoingPort))
            {
                new MessageClient().Send("127.0.0.1", host.IncomingPort, "{\"messageType\":\"Hello\",\"n\":1}");
                Assert.Contains("127.0.0.1 Hello {\"messageType\":\"Hello\",\"n\":1}", host.WaitOutput(1));
                // Typing before the host has registered the Receiver's connection could lose the
                // line, so this waits for the queue to be created for its address first.
                Assert.True(host.WaitLog("Creating queue: 127.0.0.1"));
                host.Type("typed line");
                Assert.Equal(new[] { "typed line" }, client.WaitMessages(1));
                // Quit types "quit" and is true only if the process ends within 30 seconds.
                Assert.True(host.Quit());
            }
        }

        [Fact]
        public void FixedLengthMessagesAreTypedByLengthOrTheCatchAll()
        {
            using (var host = new HostProcess(Fixed))
            {
                SendRaw(host, "ABCDEFGH");
                SendRaw(host, "12345");
                // "ABCDEFGH" is eight characters and comes out typed Eight; "12345" matches no
                // length and falls to EchoRaw. The lines appear in send order.
                Assert.Equal(new[] { "127.0.0.1 Eight ABCDEFGH", "127.0.0.1 EchoRaw 12345" }, host.WaitOutput(2));
            }
        }

        [Fact]
        public void RawMessagesAreWrittenAsTheirBytes()
        {
            using (var host = new HostProcess(Fixed))
            using (var client = new Receiver(host.OutgoingPort))
            {
                // Waits for the outgoing queue to exist before sending, so the echoed bytes have a
                // client to go to.
                Assert.True(host.WaitLog("Creating queue: 127.0.0.1"));
                SendRaw(host, "raw\u0001\u0002");
                Assert.True(Wait.For(() => client.Bytes.Length >= 5));
                // After the five bytes arrive, the extra pause gives any appended byte, such as a
                // NUL terminator, time to show up, so the exact comparison proves that nothing is
                // added to raw messages.
                Thread.Sleep(300);
                Assert.Equal(new byte[] { (byte)'r', (byte)'a', (byte)'w', 1, 2 }, client.Bytes);
            }
        }

        [Fact]
        public void ShadowModeIsReadFromItsSetting()
        {
            using (var host = new HostProcess(new Dictionary<string, string> { { "ShadowMode", "true" } }))
            {
                // Checked without waiting: the settings line must already be in the log by the
                // time the constructor's wait for the listening line ends. A true value is logged
                // as "[True]".
                Assert.Contains(host.Log, l => l.Contains("ShadowMode=[True]"));
            }
        }

        [Fact]
        public void RetryFilesAreHandledAgainAtStart()
        {
            string folder;
            using (var first = new HostProcess(Json))
            {
                folder = first.Folder;
                new MessageClient().Send("127.0.0.1", first.IncomingPort, "{\"messageType\":\"Retry\"}");
                // The Retry type's script asks to be retried, so the first host files its context
                // into .RetryProcessing inside its folder; exactly one file is expected there.
                Assert.True(Wait.For(() => Directory.Exists(folder + ".RetryProcessing") && Directory.GetFiles(folder + ".RetryProcessing").Length == 1));
                Assert.True(first.Quit());
            }
            // An unreadable file is planted before the restart to show that startup retries the
            // good context even when another file in the folder can't be parsed.
            File.WriteAllText(folder + ".RetryProcessing/broken", "{ not a context");

            using (var second = new HostProcess(Json, folder))
            {
                Assert.Contains("127.0.0.1 Retry {\"messageType\":\"Retry\"}", second.WaitOutput(1));
                ScriptContext[] retried = null;
                // The lambda reassigns retried on each poll and leaves out the broken file, so
                // after the wait it holds the contexts currently in the folder.
                Assert.True(Wait.For(() => (retried = Directory.GetFiles(folder + ".RetryProcessing").Where(f => !f.EndsWith("broken"))
                    .Select(Serializer<ScriptContext>.DeSerializeAsJson).ToArray()).Length == 1));
                // One more attempt at start: a context filed on the first failure has
                // ExecutionAttempt 0 (see FailedScriptsAreFiledForRetryOrAsExceptions), and after
                // the retry it has 1.
                Assert.Equal(1, retried[0].ExecutionAttempt);
                Assert.True(File.Exists(folder + ".RetryProcessing/broken"));
            }
        }

        [Fact]
        public void StoreAndForwardMessagesOutliveARestart()
        {
            // Far is a store-and-forward node that never connects to the first host, so messages
            // to it are held instead of dropped.
            string nodes = "<ArrayOfNode><Node Name=\"Far\" IpAddress=\"127.0.0.5\" EnableStoreAndForward=\"true\" /></ArrayOfNode>";
            string folder;
            using (var first = new HostProcess(Json, null, nodes))
            {
                folder = first.Folder;
                for (int n = 1; n <= 3; n++)
                {
                    new MessageClient().Send("127.0.0.1", first.IncomingPort, "{\"messageType\":\"Forward\",\"n\":" + n + "}");
                    // Waiting for the nth "Type=Forward To=Far" log line before sending the next
                    // message keeps the three messages in a known order.
                    Assert.True(Wait.For(() => first.Log.Count(l => l.Contains("Type=Forward To=Far")) == n));
                }
                Assert.True(first.Quit());
            }
            // On quit the held messages are written out, one file each, under .Outgoing/Far.
            Assert.Equal(3, Directory.GetFiles(folder + ".Outgoing/Far").Length);

            using (var second = new HostProcess(Json, folder, nodes))
            using (var node = new Receiver(second.OutgoingPort, "127.0.0.5"))
            {
                Assert.Equal(new[] { 1, 2, 3 }.Select(n => "{\"messageType\":\"Forward\",\"n\":" + n + "}"), node.WaitMessages(3));
                Assert.Empty(Directory.GetFiles(folder + ".Outgoing/Far"));
            }
        }

        [Fact]
        public void StopEndsEveryThreadAndTheProcess()
        {
            using (var host = new HostProcess(Json))
            using (var outgoing = new Receiver(host.OutgoingPort))
            using (var incoming = new Receiver(host.IncomingPort))
            {
                // Both connections are confirmed before the quit, so the test covers a stop with
                // live reader and writer connections.
                Assert.True(host.WaitLog("Accepted communications for 127.0.0.1"));
                Assert.True(host.WaitLog("Received connection from: 127.0.0.1"));
                Assert.True(host.Quit());
                // The Recorder test task logs each call it receives; a clean stop shows it was
                // initialised with the host folder, executed, stopped and ended in that order.
                Assert.Equal("Initialize " + host.Folder + "\nExecute\nStop\nEnded\n", File.ReadAllText(host.Folder + "task-Recorder.log"));
                // Each Receiver's read loop ends when the host closes its side, so Closed on both
                // shows that the host closed every connection.
                Assert.True(Wait.For(() => outgoing.Closed && incoming.Closed));
            }
        }

        [Fact]
        public void StopWaitsForATaskThatOutlastsItsJoin()
        {
            // SlowStop is disabled in HostProcess's base settings and enabled here; Quit gets 60
            // seconds because its stop outlasts the usual wait.
            using (var host = new HostProcess(new Dictionary<string, string> { { "SlowStop", "enable" } }))
            {
                Assert.True(host.Quit(60));
                var log = host.Log.ToList();
                int ended = log.FindIndex(l => l.Contains("SlowStop: Task thread ended"));
                Assert.True(ended >= 0);
                Assert.Contains(log, l => l.Contains("Task SlowStop is timeout"));
                // The task is reported as timed out, yet its thread's end is logged before "All
                // tasks have shutdown.", so the stop keeps waiting past the join timeout. If the
                // shutdown line is missing, FindIndex gives -1 and the check fails.
                Assert.True(ended < log.FindIndex(l => l.Contains("All tasks have shutdown.")));
            }
        }
    }
}

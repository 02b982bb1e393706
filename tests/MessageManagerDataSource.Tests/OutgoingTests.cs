/*
 * Checks what the shared in-process DataSource sends out on its outgoing port, using Receivers
 * bound to different loopback addresses. ManagerContext keeps a queue per client address, so each
 * test uses addresses of its own and doesn't see other tests' clients. Messages are put on the
 * queues through QueueClient or ManagerContext.Enqueue. With an address a message goes to that
 * queue alone; without one it goes to every queue that is connected or stores and forwards. Other
 * tests cover saving queued messages to files and reading them back, PDI cache listing, and the
 * Recorder test task.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MessageManagerDataSource.Common.Domain;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>Messages the DataSource that the test host started sends to its connected clients.</summary>
    [Collection("DataSource")]
    public class OutgoingTests
    {
        private readonly DataSourceFixture _fixture;
        private readonly int _port = Configuration.OutgoingMessagePortNumber;

        public OutgoingTests(DataSourceFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Returns only after ManagerContext has a connected queue for the address; a message
        /// enqueued before that could miss this client.
        /// </summary>
        private Receiver Connect(string address)
        {
            var receiver = new Receiver(_port, address);
            Assert.True(Wait.For(() => ManagerContext.GetQueue(address) != null && ManagerContext.GetQueue(address).Connected));
            return receiver;
        }

        /// <summary>
        /// EnsureDelivery marks a message to be held for a store-and-forward queue that isn't
        /// connected, and to be written out by SaveMessages.
        /// </summary>
        private static OutgoingMessage Message(string json, bool ensureDelivery = false)
        {
            return new OutgoingMessage { JSonMessage = json, EnsureDelivery = ensureDelivery };
        }

        [Fact]
        public void QueueClientBroadcastsEveryFormInOrderToEachClient()
        {
            using (var first = Connect("127.0.0.11"))
            using (var second = Connect("127.0.0.12"))
            {
                var queueClient = new QueueClient();
                // Four Enqueue forms, text and object, each with and without the extra last
                // argument; each one is broadcast, and the objects are serialized to the same JSON
                // as the texts.
                queueClient.Enqueue("q", "{\"n\":1}", "L");
                queueClient.Enqueue("q", "{\"n\":2}", "L", "u");
                queueClient.Enqueue("q", new { n = 3 }, "L");
                queueClient.Enqueue("q", new { n = 4 }, "L", "u");

                var expected = new[] { "{\"n\":1}", "{\"n\":2}", "{\"n\":3}", "{\"n\":4}" };
                Assert.Equal(expected, first.WaitMessages(4));
                Assert.Equal(expected, second.WaitMessages(4));
                // Every message sent out ends in a NUL byte, which is how Receiver.Messages splits
                // them.
                Assert.Equal(0, first.Bytes.Last());
            }
        }

        [Fact]
        public void EnqueueToOneAddressReachesThatClientAlone()
        {
            using (var chosen = Connect("127.0.0.13"))
            using (var other = Connect("127.0.0.14"))
            {
                ManagerContext.Enqueue(Message("{\"to\":\"13\"}"), "127.0.0.13");

                Assert.Equal(new[] { "{\"to\":\"13\"}" }, chosen.WaitMessages(1));
                // The other client gets two seconds to receive something and must end up with
                // nothing.
                Assert.Empty(other.WaitMessages(1, 2));
            }
        }

        [Fact]
        public void WriterAndReaderSendKeepAlives()
        {
            using (var outgoing = Connect("127.0.0.16"))
            using (var incoming = new Receiver(Configuration.IncomingMessagePortNumber, "127.0.0.16"))
            {
                string ping = "{ \"messageType\" : \"KEEPALIVE\" }";
                // The writer ends its keep-alive with NUL like any message; both sides get five
                // seconds.
                Assert.True(Wait.For(() => Encoding.ASCII.GetString(outgoing.Bytes).Contains(ping + "\0"), 5));
                // The incoming port sends keep-alives to its clients too; only their text is
                // checked here.
                Assert.True(Wait.For(() => Encoding.ASCII.GetString(incoming.Bytes).Contains(ping), 5));
            }
        }

        [Fact]
        public void ReconnectKeepsTheQueueAndDisconnectRemovesIt()
        {
            var first = Connect("127.0.0.15");
            ManagerContext queue = ManagerContext.GetQueue("127.0.0.15");
            using (var second = new Receiver(_port, "127.0.0.15"))
            {
                // A second connection from the same address ends the first one but keeps the same
                // queue object.
                Assert.True(Wait.For(() => first.Closed));
                Assert.Same(queue, ManagerContext.GetQueue("127.0.0.15"));
                ManagerContext.Enqueue(Message("{\"after\":\"reconnect\"}"), "127.0.0.15");
                Assert.Equal(new[] { "{\"after\":\"reconnect\"}" }, second.WaitMessages(1));
            }
            // After the client leaves, a queue that doesn't store and forward is removed.
            Assert.True(Wait.For(() => ManagerContext.GetQueue("127.0.0.15") == null));
        }

        [Fact]
        public void StoreAndForwardNodeGetsWhatWaitedForIt()
        {
            // Saved is the store-and-forward node the fixture writes into MessageNodes.xml, so its
            // queue exists before any client connects.
            ManagerContext saved = ManagerContext.GetQueue("127.0.0.9");
            Assert.Equal("Saved", saved.Name);
            Assert.False(saved.Connected);
            ManagerContext.Enqueue(Message("{\"kept\":1}", true));
            ManagerContext.Enqueue(Message("{\"dropped\":1}"));
            ManagerContext.Enqueue(Message("{\"kept\":2}", true));
            // Broadcasts to an unconnected store-and-forward queue keep only EnsureDelivery
            // messages: 3 sent, 2 held.
            Assert.Equal(2, ManagerContext.Count("127.0.0.9"));

            using (var node = new Receiver(_port, "127.0.0.9"))
            {
                // The node gets its held messages in order as soon as it connects.
                Assert.Equal(new[] { "{\"kept\":1}", "{\"kept\":2}" }, node.WaitMessages(2));
            }
            Assert.True(Wait.For(() => !saved.Connected));
            // After the disconnect the store-and-forward queue stays in place.
            Assert.Same(saved, ManagerContext.GetQueue("127.0.0.9"));
        }

        [Fact]
        public void BroadcastSkipsQueuesNeitherConnectedNorStoreAndForward()
        {
            // A queue without store-and-forward that has no client gets nothing from a broadcast,
            // even with EnsureDelivery set.
            ManagerContext.CreateQueue(new Node { Name = "Offline", IpAddress = "127.0.0.17" }, false, _fixture.Root);
            ManagerContext.Enqueue(Message("{\"ensure\":1}", true));
            Assert.Equal(0, ManagerContext.Count("127.0.0.17"));
            ManagerContext.CloseQueue("127.0.0.17");
            Assert.Null(ManagerContext.GetQueue("127.0.0.17"));
        }

        [Fact]
        public void SavedMessagesAreOnlyThoseToDeliverAndComeBackInOrder()
        {
            // A fresh temp path with no trailing separator, so the saved files go to a sibling
            // folder named "<parent>.Outgoing/Order".
            string parent = Path.Combine(Path.GetTempPath(), "mm-saved-" + Guid.NewGuid().ToString("N"));
            var queue = new ManagerContext { Name = "Order" };
            for (int i = 0; i < 30; i++)
                queue.Outgoing.Enqueue(Message("{\"i\":" + i + "}", i % 3 != 0));
            // Only the 20 EnsureDelivery messages are written, one file each, in the folder named
            // after the queue.
            queue.SaveMessages(parent);
            Assert.Equal(20, Directory.GetFiles(parent + ".Outgoing/Order").Length);

            var recovered = new ManagerContext { Name = "Order" };
            // Recovery reads the files back in their saved order and deletes them.
            recovered.RecoverMessages(parent);

            Assert.Equal(Enumerable.Range(0, 30).Where(i => i % 3 != 0).Select(i => "{\"i\":" + i + "}"),
                recovered.Outgoing.DequeueAll().ToArray().Select(m => m.JSonMessage));
            Assert.Empty(Directory.GetFiles(parent + ".Outgoing/Order"));
        }

        [Fact]
        public void PdiCacheListsTheJsonFiles()
        {
            string parent = Path.Combine(Path.GetTempPath(), "mm-pdi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(parent + ".PDI-Cache");
            File.WriteAllText(parent + ".PDI-Cache/a.json", "{}");
            File.WriteAllText(parent + ".PDI-Cache/b.json", "{}");
            File.WriteAllText(parent + ".PDI-Cache/c.txt", "");

            // Only .json files are listed. They are sorted here, so the check doesn't depend on
            // the order the method returns them in.
            Assert.Equal(new[] { "a.json", "b.json" }, ManagerContext.GetPDICacheFileList(parent).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void TasksAreInitializedWithTheRootAndExecuteOnTheirThreads()
        {
            string log = _fixture.Root + "task-Recorder.log";
            Assert.True(Wait.For(() => File.Exists(log) && File.ReadAllText(log).Contains("Execute")));
            // The fixture is still running, so the task has been initialised with Root and
            // executed but not stopped.
            Assert.Equal("Initialize " + _fixture.Root + "\nExecute\n", File.ReadAllText(log));
            Assert.True(ScriptTaskService.TaskRoutines["Recorder"].CurrentThread.IsAlive);
            Assert.False(ScriptTaskService.TaskRoutines.ContainsKey("SlowStop"));
            // The fixture copies the test plug-ins into MessageDefinitions, and starting the data
            // source puts that folder on the domain's private bin path.
            Assert.Contains(_fixture.Root + "MessageDefinitions", AppDomain.CurrentDomain.SetupInformation.PrivateBinPath);
        }
    }
}

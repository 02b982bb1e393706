/*
 * Sends messages to the incoming port of the one in-process DataSource that DataSourceFixture
 * starts and checks what arrives at its RecordingHost, the files filed in dot-named state folders
 * under the fixture's Root, and the counters on ScriptHandlerService and Statistics. The
 * "DataSource" collection is shared with OutgoingTests, so these tests run one after another
 * against the same state: counters only grow and folders keep earlier files. For that reason each
 * test uses message types of its own and compares counts with "at least" or against a count taken
 * before.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ELBELIA.Common.Client;
using MessageManagerDataSource.Common;
using MessageManagerDataSource.Common.Domain;
using Newtonsoft.Json;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>Messages sent to the incoming port of the DataSource that the test host started.</summary>
    [Collection("DataSource")]
    public class IncomingTests
    {
        private readonly DataSourceFixture _fixture;
        private readonly int _port = Configuration.IncomingMessagePortNumber;

        public IncomingTests(DataSourceFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Waits up to ten seconds for the folder Root + "." + state to hold at least count files
        /// and returns whatever is there even if the wait timed out. A missing folder counts as
        /// empty, and a count of 0 returns at once.
        /// </summary>
        private string[] Files(string state, int count)
        {
            string folder = _fixture.Root + "." + state;
            string[] files = new string[0];
            Wait.For(() => (files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]).Length >= count);
            return files;
        }

        [Fact]
        public void MessageClientSendReachesTheHostUnderItsType()
        {
            // RecordingHost throws on HostFails; the Hello sent after it still arrives, so an
            // exception from the host doesn't stop the receiving of later messages.
            new MessageClient().Send("127.0.0.1", _port, "{\"messageType\":\"HostFails\"}");
            new MessageClient().Send("127.0.0.1", _port, "{\"messageType\":\"Hello\",\"n\":1}");

            Assert.Equal(new[] { "{\"messageType\":\"Hello\",\"n\":1}" }, _fixture.Host.Bodies("Hello"));
            // Each recorded entry is sender, type, body; the sender is the client's address.
            Assert.Equal("127.0.0.1", _fixture.Host.Messages.First(m => m[1] == "Hello")[0]);
        }

        [Fact]
        public void MessagesAreSplitOnTheTerminatorAndJoinedAcrossWrites()
        {
            var client = new MessageClient();
            using (TcpClient tcp = client.Open("127.0.0.1", _port))
            {
                client.Send(tcp, "{\"MessageType\":\"Split\",\"n\":1}\u0004{\"MessageType\":\"Split\",\"n\":2}");
                // Sent without a terminator, this half message must wait in the buffer until the
                // next write on the same connection completes it.
                client.Send(tcp, "{\"MessageType\":\"Spl", false);
                Thread.Sleep(300);
                client.Send(tcp, "it\",\"n\":3}");
                // The capitalised MessageType field also types a message.
                Assert.Equal(new[] { "{\"MessageType\":\"Split\",\"n\":1}", "{\"MessageType\":\"Split\",\"n\":2}", "{\"MessageType\":\"Split\",\"n\":3}" },
                    _fixture.Host.Bodies("Split", 3));
            }
        }

        [Fact]
        public void TheFirstOfTheFourTypeFieldsWins()
        {
            var client = new MessageClient();
            // The four fields decide the type in the order messageId, MessageId, messageType,
            // MessageType. The first field present in that order wins, so these four messages come
            // out as T1, U2, V3 and W4. The value " T1 " is trimmed before use.
            client.Send("127.0.0.1", _port, "{\"MessageType\":\"T4\",\"messageType\":\"T3\",\"MessageId\":\"T2\",\"messageId\":\" T1 \"}");
            client.Send("127.0.0.1", _port, "{\"MessageType\":\"U4\",\"messageType\":\"U3\",\"MessageId\":\"U2\"}");
            client.Send("127.0.0.1", _port, "{\"MessageType\":\"V4\",\"messageType\":\"V3\"}");
            client.Send("127.0.0.1", _port, "{\"MessageType\":\"W4\"}");

            Assert.Single(_fixture.Host.Bodies("T1"));
            Assert.Single(_fixture.Host.Bodies("U2"));
            Assert.Single(_fixture.Host.Bodies("V3"));
            Assert.Single(_fixture.Host.Bodies("W4"));
        }

        [Fact]
        public void UndefinedMessagesAreEachSavedRawAndPassedOn()
        {
            // The folder already holds files from earlier tests, so the count is taken before this
            // test sends anything.
            int before = Files("Undefined", 0).Length;
            // A null entry put directly on the handler's queue must not stop it from reaching the
            // messages behind it.
            ScriptHandlerService.MessageList.Enqueue(null);
            // Three undefined messages: JSON with no type field, text that isn't JSON, and an
            // empty message between two terminators. After them comes a typed message.
            new MessageClient().Send("127.0.0.1", _port, "{\"noType\":1}\u0004not json\u0004\u0004{\"messageType\":\"AfterUndefined\"}");

            Assert.Single(_fixture.Host.Bodies("AfterUndefined"));
            // Undefined messages are still passed to the host, under the type
            // MessageManager_Undefined.
            Assert.Contains("not json", _fixture.Host.Bodies("MessageManager_Undefined"));
            // Each undefined message is saved as its raw body, one file each, so the empty message
            // gives an empty file.
            string[] bodies = Files("Undefined", before + 3).Select(File.ReadAllText).ToArray();
            Assert.Equal(before + 3, bodies.Length);
            Assert.Contains("{\"noType\":1}", bodies);
            Assert.Contains("not json", bodies);
            Assert.Contains("", bodies);
        }

        [Fact]
        public void FailedScriptsAreFiledForRetryOrAsExceptions()
        {
            var client = new MessageClient();
            client.Send("127.0.0.1", _port, "{\"messageType\":\"Retry\",\"n\":1}");
            client.Send("127.0.0.1", _port, "{\"messageType\":\"Reject\",\"n\":2}");
            client.Send("127.0.0.1", _port, "{\"messageType\":\"Throw\",\"n\":3}");

            // A Retry failure keeps its error text, and the context that gets filed still has
            // ExecutionAttempt 0.
            var retry = Files("RetryProcessing", 1).Select(Serializer<ScriptContext>.DeSerializeAsJson).Single(c => c.MessageBody.Contains("Retry"));
            Assert.Equal("retry later", retry.ErrorMessage);
            Assert.Equal(0, retry.ExecutionAttempt);

            // Waits for at least four files in .Exception, because earlier tests may already have
            // filed others there.
            string[] exceptions = Files("Exception", 4);
            // A rejected message is filed as its serialized ScriptContext under a name starting
            // "Reject-" that doesn't end in .json.
            Assert.Contains(exceptions, f => Path.GetFileName(f).StartsWith("Reject-") && !f.EndsWith(".json")
                && JsonConvert.DeserializeObject<ScriptContext>(File.ReadAllText(f)).ErrorMessage == "rejected");
            // A script that throws is filed as the raw message body in a .json file named after
            // its type.
            Assert.Contains(exceptions, f => Path.GetFileName(f).StartsWith("Throw-") && f.EndsWith(".json")
                && File.ReadAllText(f) == "{\"messageType\":\"Throw\",\"n\":3}");
            // The counter is static and counts across all tests, so only a lower bound is checked.
            Assert.True(ScriptHandlerService.ErrorMessage >= 2);
        }

        [Fact]
        public void StatisticsCountMessagesAndNameScriptsAndTasks()
        {
            // "{}" has no type field and counts as unknown.
            new MessageClient().Send("127.0.0.1", _port, "{\"messageType\":\"Counted\"}\u0004{}");
            // Waiting for both bodies ensures the messages have been handled before Statistics is
            // read, which is why no message should be pending.
            _fixture.Host.Bodies("Counted");
            _fixture.Host.Bodies("MessageManager_Undefined");

            var statistics = new Statistics();

            Assert.Equal(0, statistics.PendingMessages);
            Assert.True(statistics.TotalMessages >= 2);
            Assert.True(statistics.UnknownMessage >= 1);
            Assert.Equal(ScriptHandlerService.ErrorMessage, statistics.ErrorMessage);
            // MessageTypes is a text with a comma after each type name, so "Retry," matches a
            // whole name rather than a prefix.
            Assert.Contains("Retry,", statistics.MessageTypes);
            Assert.Contains("Forward,", statistics.MessageTypes);
            Assert.DoesNotContain("Disabled", statistics.MessageTypes);
            Assert.Contains("Recorder,", statistics.TaskTypes);
            Assert.DoesNotContain("SlowStop", statistics.TaskTypes);
        }
    }
}

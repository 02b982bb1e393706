/*
 * Checks the two senders in the client library against real endpoints. The MSMQ test creates the
 * queue at the configured path, sends through each MsMqClient overload and reads the messages back
 * in send order. The TCP test runs a loopback listener and reads the raw bytes each
 * MessageClient.Send call writes.
 */
using System;
using System.Linq;
using System.Messaging;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ELBELIA.Common.Client;
using MessageManagerDataSource.Common.Client;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>The MSMQ client against RabbitMQ, and the TCP message client against a listener here.</summary>
    public class ClientTests
    {
        [Fact]
        public void MsMqClientSendsLabelledRecoverableMessages()
        {
            string path = Configuration.AilMsMqEndpoint;
            using (var queue = MessageQueue.Create(path))
            {
                try
                {
                    // The receiving queue decodes bodies with the binary formatter, so the string
                    // casts below hold only if the sender wrote them in that format.
                    queue.Formatter = new BinaryMessageFormatter();
                    MsMqClient.SendMessage("Plain", "{\"n\":1}");
                    MsMqClient.SendMessage("Object", (object)new { n = 2 });
                    MsMqClient.SendMessage(path, "Direct", "three");

                    // The object overload is expected to send its argument as JSON, so the
                    // anonymous object arrives as {"n":2}. Receive throws if ten seconds pass with
                    // no message.
                    foreach (var expected in new[] { new[] { "Plain", "{\"n\":1}" }, new[] { "Object", "{\"n\":2}" }, new[] { "Direct", "three" } })
                    {
                        Message message = queue.Receive(TimeSpan.FromSeconds(10));
                        Assert.Equal(expected, new[] { message.Label, (string)message.Body });
                        Assert.True(message.Recoverable);
                    }
                }
                finally
                {
                    MessageQueue.Delete(path);
                }
            }
        }

        [Fact]
        public void MessageClientWritesTextWithOrWithoutTheEndByte()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var client = new MessageClient();
            try
            {
                using (TcpClient open = client.Open("127.0.0.1", port))
                using (TcpClient accepted = listener.AcceptTcpClient())
                {
                    client.Send(open, "ab");
                    client.Send(open, "cd", false);
                    Assert.Equal(new byte[] { 97, 98, 4, 99, 100 }, Read(accepted, 5));
                }

                // The connection is accepted only after sending. Read asks for 10 bytes but gets
                // 4, so its loop ends only because this Send overload is expected to close its
                // connection after the end byte.
                client.Send("127.0.0.1", port, "xyz");
                using (TcpClient accepted = listener.AcceptTcpClient())
                    Assert.Equal(new byte[] { 120, 121, 122, 4 }, Read(accepted, 10));
            }
            finally
            {
                listener.Stop();
            }
        }

        private static byte[] Read(TcpClient client, int count)
        {
            var buffer = new byte[count];
            int total = 0, read;
            // A stalled read throws after five seconds instead of hanging. The loop stops at count
            // bytes or when the peer closes, and only the bytes actually read are returned.
            client.ReceiveTimeout = 5000;
            while (total < count && (read = client.GetStream().Read(buffer, total, count - total)) > 0)
                total += read;
            return buffer.Take(total).ToArray();
        }
    }
}

/*
 * Sends text messages over TCP as ASCII bytes, optionally followed by a single 0x04 terminator
 * byte. Open returns a connected TcpClient that the caller owns and passes to the first Send
 * overload, which writes without closing the connection. The second Send overload instead
 * connects, writes one message and then closes the connection. Both overloads build the same frame
 * and log its byte count.
 */
using System;
using System.Net.Sockets;
using System.Text;
using BitFactory.Logging;

namespace ELBELIA.Common.Client
{
    public class MessageClient
    {
        private const string LogCategory = "MessageClient";
        private const byte TerminationChar = 0x04;

        /// <summary>
        /// The TcpClient constructor resolves the host and connects synchronously, throwing
        /// SocketException if it cannot connect. The caller is responsible for closing the returned
        /// client.
        /// </summary>
        public TcpClient Open(string server, int port)
        {
            var tcpClient = new TcpClient(server, port);
            return tcpClient;
        }

        public void Send(TcpClient client, string message, bool terminationChar = true)
        {
            NetworkStream stream = client.GetStream();

            Byte[] outData;
            // Encoding.ASCII produces exactly one byte per char and replaces non-ASCII characters
            // with '?', so sendBytes.Length equals message.Length and the buffer sizing below
            // holds. For example, "AB" with the terminator becomes the three bytes 41 42 04.
            Byte[] sendBytes = Encoding.ASCII.GetBytes(message);

            if (terminationChar)
            {
                outData = new Byte[message.Length + 1];
                outData[message.Length] = TerminationChar;
            }
            else
            {
                outData = new Byte[message.Length];
            }

            Array.Copy(sendBytes, 0, outData, 0, sendBytes.Length);

            // The whole frame goes out in a single Write, and the stream is not disposed, so the
            // client stays open for further sends.
            stream.Write(outData, 0, outData.Length);
            ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Sent {0} bytes to server...", outData.Length));
        }

        /// <summary>
        /// Opens a new connection for every message and closes it after the write, or when the
        /// write fails.
        /// </summary>
        public void Send(string server, int port, string message, bool terminationChar = true)
        {
            // A failed connection throws here, before the try block, so there is no client for the
            // finally block to close.
            var client = new TcpClient(server, port);
            try
            {
                NetworkStream stream = client.GetStream();

                Byte[] outData;
                Byte[] sendBytes = Encoding.ASCII.GetBytes(message);

                if (terminationChar)
                {
                    outData = new Byte[message.Length + 1];
                    outData[message.Length] = TerminationChar;
                }
                else
                {
                    outData = new Byte[message.Length];
                }

                Array.Copy(sendBytes, 0, outData, 0, sendBytes.Length);

                stream.Write(outData, 0, outData.Length);
                ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Sent {0} bytes to server...", outData.Length));
            }
            finally
            {
                client.Close();
            }
        }
    }
}

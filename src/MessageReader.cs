/*
 * Runs a TCP server that accepts clients on a background thread, reads each connection on its own
 * thread, and turns the received bytes into ScriptContext items queued on
 * ScriptHandlerService.MessageList. In JSON mode, bytes are gathered until a termination byte, and
 * each completed text becomes one message; otherwise each read is queued as one message. The
 * listener thread and all client threads poll the shared ServerListening handle every few
 * milliseconds and stop once it is set. They also share ActiveConnections, which the listener
 * prunes of idle clients while client threads add and remove themselves. DetermineScriptType reads
 * a message name out of a context's JSON body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Collections.Threaded;
using BitFactory.Logging;
using Newtonsoft.Json;
using System.Messaging;

namespace MessageManagerDataSource
{
    public class MessageReader
    {

        /// <summary>
        /// Milliseconds each loop waits on ServerListening; at 10 ms per wait, 100 loop passes take
        /// at least about one second, which is why the keep-alive counters use 100 per second.
        /// </summary>
        private const int Ticks = 10;
        private const int K = 1024;
        private TcpListener tcpListener;
        private const string LogCategory = "MessageReader";

        /// <summary>
        /// Assigned by ListenForClients on the listen thread, not in the constructor, so it is null
        /// until that thread has started running.
        /// </summary>
        public TList<ClientContext> ActiveConnections { get; set; }

        public Thread ListenThread { get; set; }

        /// <summary>
        /// Signal for waiting until server finish.
        /// </summary>
        public EventWaitHandle ServerListening { get; set; }

        /// <summary>
        /// initializes the new message reader service
        /// </summary>
        public MessageReader(int portNumber)
        {
            ConfigLogger.Instance.LogInfo(LogCategory,
                string.Format("Start MessageReader listener on port {0}", portNumber));
            // Starts unsignaled and is manual-reset, so once Set is called it stays signaled and
            // every loop waiting on it, listener and client threads alike, sees it and exits; the
            // GUID gives each instance its own system-wide name.
            ServerListening = new EventWaitHandle(false, EventResetMode.ManualReset, Guid.NewGuid().ToString());
            ConfigLogger.Instance.LogInfo(LogCategory,
                string.Format("Listening on port {0}", portNumber));
            tcpListener = new TcpListener(IPAddress.Any, portNumber);
            ListenThread = new Thread(new ThreadStart(ListenForClients));
            ListenThread.Start();
        }

        private int bufferSize = 0;

        private void ListenForClients()
        {
            ConfigLogger.Instance.LogInfo(LogCategory, "Start MessageReader listener now active");
            ActiveConnections = new TList<ClientContext>();
            this.tcpListener.Start();
            this.tcpListener.Server.ReceiveTimeout = 20000;
            this.tcpListener.Server.SendTimeout = 20000;
            ConfigLogger.Instance.LogInfo(LogCategory, "Listening for new connection...");
            int timeSinceLastKeepAlive = 0;
            // Counts loop passes, not seconds: SendKeepAliveInSeconds = 5 gives 500 passes of at
            // least 10 ms, about five seconds between idle checks.
            int keepAliveTriggerEntries = 100 * Configuration.SendKeepAliveInSeconds;
            // WaitOne returns false after the 10 ms timeout while the server runs, and true once
            // ServerListening is set, which ends the loop.
            while (!ServerListening.WaitOne(Ticks))
            {
                // handle keep alive
                if (timeSinceLastKeepAlive >= keepAliveTriggerEntries)
                {
                    timeSinceLastKeepAlive = 0;

                    // enumerate connection list, 
                    foreach (ClientContext client in this.ActiveConnections.ToArray())
                    {
                        // Iterating the array from ToArray lets entries be removed from the list
                        // inside the loop; a client counts as idle when its last read or ping is
                        // more than 30 seconds old.
                        if ((DateTime.Now - client.LastCommunicationsEvent).TotalSeconds 
                            > 30)
                        {
                            ConfigLogger.Instance.LogError(LogCategory,
                                string.Format("Found idle client:  {0}:{1}", client.Host, client.Port));
                            // Flags the context and drops it from the list; its handler thread is
                            // not stopped here and keeps polling its socket.
                            client.NoCommunicationsWithClient = true;
                            ActiveConnections.Remove(client);
                        }
                    }
                }
                else
                {
                    timeSinceLastKeepAlive++;
                }
                // Checking Pending first avoids the blocking AcceptTcpClient, so the stop signal
                // and the keep-alive count keep being checked every pass.
                if (!this.tcpListener.Pending())
                {
                    continue;
                }

                ConfigLogger.Instance.LogInfo(LogCategory, "New client connection received.");
                TcpClient tcpClient = tcpListener.AcceptTcpClient();
                // Each accepted connection gets its own thread running HandleClientComm, with the
                // TcpClient passed as the argument.
                Thread thread = new Thread(HandleClientComm);
                thread.Start(tcpClient);
            }
            // The port is released, so a later Start can listen on it again.
            this.tcpListener.Stop();
        }

        /// <summary>
        /// Reads the size in kilobytes once and caches it; a configured 0 falls back to 512, giving
        /// buffers of 512 * 1024 = 524288 bytes.
        /// </summary>
        private int GetBufferSize()
        {
            if (bufferSize == 0)
            {
                bufferSize = Configuration.BufferSizeInK;
                if (bufferSize == 0)
                    bufferSize = 512;
            }
            return bufferSize;
        }


        /// <summary>
        /// Takes the first non-null of messageId, MessageId, messageType and MessageType, trims it,
        /// and both stores it on ctx.MessageName and returns it.
        /// </summary>
        public string DetermineScriptType(ScriptContext ctx)
        {
            // A null context or empty body is logged and returns an empty string without changing
            // ctx.
            if (ctx == null)
            {
                ConfigLogger.Instance.LogError(LogCategory, "Received NULL script context.");
                return "";
            }
            else if (string.IsNullOrEmpty(ctx.MessageBody))
            {
                ConfigLogger.Instance.LogError(LogCategory,
                    string.Format("Received empty script message from {0}.", ctx.ReceivedFrom));
                return "";
            }

            if (Configuration.JsonMessageReceiver)
            {
                try
                {
                    // Invalid JSON throws here; if none of the four properties is present, name is
                    // null and Trim throws; both cases end in the catch.
                    dynamic jsonObj = JsonConvert.DeserializeObject(ctx.MessageBody);
                    string name = (string)jsonObj.messageId ?? (string)jsonObj.MessageId ?? (string)jsonObj.messageType ?? (string)jsonObj.MessageType;
                    ctx.MessageName = name.Trim();
                    return name.Trim();
                }
                catch (Exception ex)
                {
                    ConfigLogger.Instance.LogCritical(LogCategory, ex);
                    ctx.ErrorMessage = ex.Message;
                    ctx.StackTrace = ex.StackTrace;
                    // On failure, ctx gets a placeholder name and the exception details, and the
                    // method returns an empty string instead of rethrowing.
                    ctx.MessageName = "MM_Undefined_Event";
                    return string.Empty;
                }
            }
            else
                throw new ApplicationException("Fixed message length detection not implemented");
        }

        private void HandleClientComm(object client)
        {
            TcpClient tcpClient = (TcpClient)client;
            NetworkStream networkStream = tcpClient.GetStream();
            IPEndPoint remoteIEP = (IPEndPoint)tcpClient.Client.RemoteEndPoint;
            ConfigLogger.Instance.LogInfo(LogCategory,
                string.Format("Received connection from: {0}", remoteIEP.Address.ToString()));
            // One receive buffer per connection, sized K times the configured kilobytes.
            byte[] bytes = new byte[K* this.GetBufferSize()];
            StringBuilder sb = new StringBuilder();
            ClientContext clientContext = new ClientContext {Rb = bytes,
                Ns = networkStream,
                Host = remoteIEP.Address.ToString(),
                Port = remoteIEP.Port};
            clientContext.Counter.Host = clientContext.Host;
            clientContext.Counter.Port = clientContext.Port;
            byte termChar = Convert.ToByte(Configuration.TerminationChar);
            // Registered before any read, so the listener's idle check covers this client from the
            // start.
            this.ActiveConnections.Add(clientContext);
            int timeSinceLastKeepAlive = 0;
            int keepAliveTriggerEntries = 100 * Configuration.SendKeepAliveInSeconds;
            while (!ServerListening.WaitOne(Ticks))
            {
                try
                {
                    // Poll with zero wait returns true when data is waiting or the peer has
                    // closed; false means there is nothing to read, so the pass only advances the
                    // keep-alive count.
                    if (!tcpClient.Client.Poll(0, SelectMode.SelectRead))
                    {
                        // handle keep alive
                        if (timeSinceLastKeepAlive >= keepAliveTriggerEntries)
                        {
                            timeSinceLastKeepAlive = 0;
                            // Writing a ping refreshes LastCommunicationsEvent, so with
                            // SendKeepAliveInSeconds under 30 a quiet but connected client stays
                            // clear of the listener's 30-second idle check.
                            OutgoingMessage msg = ManagerContext.CreatePingMessage();
                            byte[] bytesOut = Encoding.ASCII.GetBytes(msg.JSonMessage);

                            // And send it
                            networkStream.Write(bytesOut, 0, bytesOut.Length);
                            clientContext.Counter.Increment(CounterTypeEnum.WriteBytes, bytesOut.Length);
                            clientContext.Counter.Increment(CounterTypeEnum.WriteCount, 1);
                            clientContext.LastCommunicationsEvent = DateTime.Now;
                        }
                        else
                        {
                            timeSinceLastKeepAlive++;
                        }
                        continue;
                    }
                    // a readable socket without pending data has been closed by the client;
                    // the read below then returns 0 bytes
                    int bytesIn = networkStream.Read(bytes, 0, K* this.GetBufferSize());
                    if (bytesIn == 0)
                    {
                        ConfigLogger.Instance.LogWarning(LogCategory,
                            string.Format("Received 0-BYTES connection from: {0}", remoteIEP.Address.ToString()));
                        tcpClient.Close();
                        this.ActiveConnections.Remove(clientContext);
                        return;
                    }
                    clientContext.LastCommunicationsEvent = DateTime.Now;
                    clientContext.Counter.Increment(CounterTypeEnum.ReadBytes, bytesIn);
                    clientContext.Counter.Increment(CounterTypeEnum.ReadCount, 1);
                    if (Configuration.JsonMessageReceiver)
                    {
                        // sb lives across reads, so a message split over several reads is joined,
                        // and one read holding several terminators enqueues several messages;
                        // bytes after the last terminator wait for the next read.
                        for (int idx = 0; idx < bytesIn; idx++)
                        {
                            // The terminator is tested before the zero-byte skip, so a termination
                            // character of 0 still ends messages.
                            if (bytes[idx] == termChar)
                            {
                                ScriptContext ctx = new ScriptContext()
                                {
                                    ReceivedFrom = remoteIEP.Address.ToString(),
                                    MessageBody = sb.ToString(),
                                    MessageRaw = Encoding.ASCII.GetBytes(sb.ToString()),
                                    RootFolder = DataSource.GetRootMessageFolder()
                                };
                                ScriptHandlerService.MessageList.Enqueue(ctx);
                                ConfigLogger.Instance.LogDebug(LogCategory,
                                    string.Format("Received message from: {0} length: {1}",
                                    ctx.ReceivedFrom, ctx.MessageBody.Length));
                                // Empties the builder for the next message.
                                sb.Length = 0;
                            }
                            else if (bytes[idx] == 0)
                            {
                                continue;
                            }
                            else
                            {
                                // The cap is tested before appending, so a message may hold K *
                                // size characters; with the default 512, the 524289th
                                // non-terminator byte closes the connection.
                                if (sb.Length >= K * this.GetBufferSize())
                                {
                                    ConfigLogger.Instance.LogError(LogCategory,
                                        string.Format("Message from {0} exceeds buffer size without termination character; closing connection.",
                                        remoteIEP.Address.ToString()));
                                    tcpClient.Close();
                                    sb.Clear();
                                    this.ActiveConnections.Remove(clientContext);
                                    return;
                                }
                                // Each byte becomes the char with the same numeric value.
                                sb.Append((char)bytes[idx]);
                            }
                        }
                    }
                    else
                    {
                        ConfigLogger.Instance.LogDebug(LogCategory,
                            string.Format("Received message from: {0}; length: {1}",
                                remoteIEP.Address.ToString(), bytesIn));
                        // Without a terminator, each Read is one message; the bytes read are
                        // copied out because the shared buffer is overwritten by the next read.
                        byte[] buf= new byte[bytesIn];
                        Array.Copy(bytes,0, buf, 0,bytesIn);
                        // use fixed length message; no termination character
                        ScriptContext ctx = new ScriptContext()
                        {
                            ReceivedFrom = remoteIEP.Address.ToString(),
                            MessageBody = Encoding.ASCII.GetString(buf),
                            MessageRaw = buf, 
                            MessageLength = buf.Length,
                            RootFolder = DataSource.GetRootMessageFolder()
                        };
                        ctx.MessageRaw = new byte[bytesIn];
                        Array.Copy(bytes, ctx.MessageRaw, bytesIn);
                        ScriptHandlerService.MessageList.Enqueue(ctx);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception during a pass, such as a failed ping write, closes this
                    // connection and removes its context.
                    ConfigLogger.Instance.LogFatal(LogCategory, string.Format(
                        "Unhandled exception: Client {0} will be terminated;",
                        remoteIEP.Address));
                    ConfigLogger.Instance.LogFatal(LogCategory, ex);
                    tcpClient.Close();
                    sb.Clear();
                    this.ActiveConnections.Remove(clientContext);
                    return;
                }
            }
            // Reached only when ServerListening is set; a close error is logged, so the context is
            // still removed afterwards.
            try
            {
                tcpClient.Close();
            }
            catch (System.Exception ex)
            {
                ConfigLogger.Instance.LogFatal(LogCategory, ex);
            }
            this.ActiveConnections.Remove(clientContext);
        }

        /// <summary>
        /// Per-connection state shared between the handler thread and the listener's idle check.
        /// </summary>
        public class ClientContext
        {
            public ClientCounter Counter { get; set; }

            public ClientContext()
            {
                Sb = new StringBuilder();
                Counter = new ClientCounter();
                // Starting at the current time keeps a new client from counting as idle right
                // away.
                LastCommunicationsEvent = DateTime.Now;
            }
            public byte[] Rb { get; set; }

            public NetworkStream Ns { get; set; }

            public StringBuilder Sb { get; set; }

            public DateTime LastCommunicationsEvent { get; set; }

            public string Host { get; set; }

            public int Port { get; set; }
            /// <summary>
            /// Set by the listener when it drops this client as idle.
            /// </summary>
            public bool NoCommunicationsWithClient { get; set; }

        }
    }

}

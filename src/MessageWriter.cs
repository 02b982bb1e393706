using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using BitFactory.Logging;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MessageManagerDataSource.Common;
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Collections.Threaded;

namespace MessageManagerDataSource
{
    /// <summary>
    /// Handles writing messages to connected instances.
    /// </summary>
    public class MessageWriter
    {
        #region Private Constants

        /// <summary>
        /// The log category for this application
        /// </summary> 
        private const string LogCategory = "MessageWriter";

        /// <summary>
        /// 10 milliseconds
        /// </summary>
        private const int Ticks = 10;

        #endregion

        #region Private Members

        /// <summary>
        /// Listens for connections and hands them off to a new thread.
        /// </summary>
        private TcpListener _tcpListener;

        /// <summary>
        /// Specifies what port we will be listening on for new connections.
        /// </summary>
        private readonly Int32 _port;

        /// <summary>
        /// Flag to indicate the connection state of the client.
        /// </summary>
        private bool _isConnected;

        #endregion

        #region Public Properties
        /// <summary>
        /// Thread that runs the writer
        /// </summary>
        public Thread WriterThread { get; set; }

        /// <summary>
        /// Wait handle for stopping the writer
        /// </summary>
        public EventWaitHandle ServerListening { get; set; }

        /// <summary>
        /// A list of the active connections.
        /// </summary>
        public TList<ClientContext> ActiveConnections { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a MessageWriter object with a specific port to listen on.
        /// </summary>
        /// <param name="port">The port to listen for new connections on.</param>
        public MessageWriter(int port)
        {
            // Only stores the port here; the listener socket is not opened until the writer thread
            // runs ListenForClients.
            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Start MessageWriter listener on port {0}", port));
            _port = port;
            _isConnected = false;
        }

        /// <summary>
        /// Start the write thread and wait for any incoming messages.
        /// </summary>
        public void StartWriterThread()
        {
            // Used to wake up this thread and signal that is should terminate; made before the
            // thread starts, so a Stop right after this call sets the handle that Proc waits on.
            ServerListening = new EventWaitHandle(false, EventResetMode.ManualReset, Guid.NewGuid().ToString());

            // Proc blocks until ServerListening is set, so it needs its own thread; Stop joins
            // this thread to wait for the unsent messages to be saved.
            WriterThread = new Thread(Proc);
            WriterThread.Start();
        }


        /// <summary>
        /// Listen for incoming connections.
        /// </summary>
        private void ListenForClients()
        {
            // Binds on every local interface, so clients on any network adapter can reach the
            // writer port.
            _tcpListener = new TcpListener(IPAddress.Any, _port);
            _tcpListener.Start();
            _tcpListener.Server.ReceiveTimeout = 20000;
            _tcpListener.Server.SendTimeout = 20000;
            // The connection list is created here rather than in the constructor, so
            // ActiveConnections stays null until the thread reaches this point.
            ActiveConnections = new TList<ClientContext>();

            ConfigLogger.Instance.LogInfo(LogCategory, "Listening for new connection...");
        }



        /// <summary>
        /// Main outgoing message processing loop.
        /// </summary>
        public void Proc()
        {
            // First, load the store & forward queues
            List<Node> StoreForwardNodes = Serializer<List<Node>>.DeSerializeObjectAsXml(DataSource.GetRootMessageFolder() + "MessageNodes.xml");

            // Queues saved by an earlier run are recreated before any client is accepted, so a
            // reconnecting node finds its pending messages already waiting.
            foreach (Node node in StoreForwardNodes)
            {
                ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Creating a store-forward queue for {0}", node.Name));
                ManagerContext.CreateQueue(node, false, DataSource.GetRootMessageFolder());
            }

            // The store-forward queues must exist before this call; otherwise an early client
            // would get a new empty queue instead of its saved one.
            ListenForClients();

            int skipCounter = 0;
            // The loop waits 10 ms per pass, so 100 passes make one second. For example, a 5
            // second keep-alive gives 500 passes between pings.
            int keepAliveTriggerEntries = 100 * Configuration.SendKeepAliveInSeconds;      // The internal ticks is set to 10ms

            // Loop until someone sets the the thread reset handle.
            while (ServerListening.WaitOne(Ticks) != true)
            {
                // JSON receivers get pings, so their idle limit is short at 30 seconds; binary
                // clients are not pinged and are allowed 120 seconds.
                if (Configuration.JsonMessageReceiver)
                {
                    if (skipCounter < keepAliveTriggerEntries)
                        skipCounter++;
                    else
                    {
                        // The counter is reset before sending, so the next ping comes another full
                        // interval later, whatever this pass costs.
                        skipCounter = 0;

                        // send a message to everyone that we are still here
                        ManagerContext.Enqueue(ManagerContext.CreatePingMessage());

                        // detect any stale connections.  >30 seconds from last connection event is a problem!
                        foreach (ClientContext client in ActiveConnections.ToArray())
                        {
                            // The idle check runs only on ping passes, so a silent client can go
                            // up to about one keep-alive interval past 30 seconds before it is
                            // caught.
                            if ((DateTime.Now - client.LastCommunicationsEvent).TotalSeconds > 30)
                            {
                                ConfigLogger.Instance.LogError(LogCategory, string.Format("Found idle client:  {0}:{1}", client.ManagerContextKey, client.RemotePort));
                                // This loop only flags the client and drops it from the list; its
                                // own thread sees the flag, closes the socket and closes the
                                // queue.
                                client.NoCommunicationsWithClient = true;
                                ActiveConnections.Remove(client);
                            }
                        }
                    }
                }
                else
                {
                    // detect any stale connections.  >120 seconds from last connection event is a problem!
                    foreach (ClientContext client in ActiveConnections.ToArray())
                    {
                        // The idle check runs on every 10 ms pass here because there is no ping
                        // counter in binary mode.
                        if ((DateTime.Now - client.LastCommunicationsEvent).TotalSeconds > 120)
                        {
                            ConfigLogger.Instance.LogError(LogCategory, string.Format("Found idle client:  {0}:{1}", client.ManagerContextKey, client.RemotePort));
                            client.NoCommunicationsWithClient = true;
                            ActiveConnections.Remove(client);
                        }
                    }
                }

                // See if anyone has requested a connection.
                if (_tcpListener.Pending())
                {
                    // If yes, accept it, and check if were already connected:
                    ClientContext ctx = null;
                    TcpClient client = _tcpListener.AcceptTcpClient();
                    string rxkey = client.Client.RemoteEndPoint.ToString().Split(':')[0];
                    ConfigLogger.Instance.LogInfo(LogCategory, string.Format("New client connection received: {0}", rxkey));

                    // Handle the case of the following scenario
                    //  1. JsonMessageServer is started
                    //  2. Nodes connect and send messages to the appserver.
                    //  3. These messages are stored in the store/forward queue
                    //  4. The JsonMessageServer restarts

                    // Look up the context
                    ManagerContext queue = ManagerContext.FindQueue(rxkey);
                    // A queue may already exist from an earlier connection from this IP, or from
                    // the saved store-forward nodes loaded at startup.
                    if (queue == null)
                    {
                        queue = ManagerContext.CreateQueue(rxkey);
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Creating queue: {0}", rxkey));
                    }
                    else
                    {
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Queue exists: {0}", queue.Name));

                        // The queue already exists!
                        // This indicates that the client publish end possibly changed ip address
                        if (queue.Connected)
                        {
                            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Queue is active: {0}", queue.Name));
                            ctx = queue.ClientContext as ClientContext;
                            if (ctx != null)
                            {
                                // Set the existing client to be closed.
                                ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Found an existing context: {0}", queue.Name));
                                try
                                {
                                    // Only a flag is set here; the old connection's thread closes
                                    // its own socket on its next pass, so this loop never blocks
                                    // on it.
                                    ctx.ReplaceClient = true;
                                }
                                catch (Exception ex)
                                {
                                    ConfigLogger.Instance.LogCritical(LogCategory, ex);
                                }
                            }
                        }

                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Attaching to existing queue: {0} dropping client connection", queue.Name));
                        // Both paths end with the queue marked as connected, so a saved
                        // store-forward queue becomes active again when its node returns.
                        queue.Connected = true;
                    }

                    ctx = new ClientContext() { Client = client, ManagerContextKey = rxkey, ReplaceClient = false, NoCommunicationsWithClient = false, LastCommunicationsEvent = DateTime.Now };
                    // The new context replaces the old one on the queue, so messages go only to
                    // the latest connection from this IP.
                    queue.ClientContext = ctx;

                    ActiveConnections.Add(ctx);
                    Thread cliThread = new Thread(HandleClientCommunications);
                    // Each client gets its own thread, which ends when the client is replaced,
                    // disconnects, goes idle, or Stop sets ServerListening.
                    cliThread.Start(ctx);
                }
            }

            // The port is released, so a later Start can listen on it again.
            _tcpListener.Stop();

            // We will save any unset messages for next time...

            SaveunsentMessages();

        }

        /// <summary>
        /// Look over managed queues to see if they have any outstanding messages to send.
        /// This also handles any messages that were not sent from a previous instance of this program.
        /// </summary>
        private void SaveunsentMessages()
        {
            // Runs after the loop has exited, once the shutdown signal is set; only queues with
            // store-and-forward enabled are written to disk.
            foreach (KeyValuePair<string, ManagerContext> pair in ManagerContext.QueueList)
            {
                if (!pair.Value.EnableStoreAndForward)
                    continue;
                    
                ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Caching any unset messages for [{0}]", pair.Value.Name));
                pair.Value.SaveMessages(DataSource.GetRootMessageFolder());
            }
        }

        /// <summary>
        /// The main thread for each read/send client thread.
        /// </summary>
        /// <param name="client"></param>
        private void HandleClientCommunications(object client)
        {
            // The thread argument is always the ClientContext passed in by Proc.
            ClientContext cli = (ClientContext)client;
            string ip = "unknown";

            IPEndPoint ep = cli.Client.Client.RemoteEndPoint as IPEndPoint;
            if (ep != null)
            {
                cli.RemotePort = ep.Port;
                cli.Counter.Port = cli.RemotePort;
                cli.Counter.Host = cli.ManagerContextKey;
                ip = ep.Address.ToString() + ":" + ep.Port.ToString();
            }

            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Accepted communications for {0} at {1}: [{2}]", cli.ManagerContextKey, cli.RemotePort, ip));

            cli.NetStream = cli.Client.GetStream();

            // The loop waits on the same shutdown handle as Proc, so setting ServerListening stops
            // every client thread within about 10 ms.
            while (ServerListening.WaitOne(Ticks) != true)
            {
                try
                {
                    if (cli.ReplaceClient)
                    {
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Disconnecting: Replacing client connection [{0}] duplicate arrived from another node: [{1}]", cli.ManagerContextKey, ip));

                        // Kill the existing connection - a node has a new ip address and is reconnecting...
                        cli.Client.Close();
                        ActiveConnections.Remove(cli);
                        // The queue is left open on purpose; the new connection has just taken it
                        // over, and closing it would break the replacement.
                        return;
                    }

                    if (!cli.Client.Connected || cli.NoCommunicationsWithClient)
                    {
                        if (cli.NoCommunicationsWithClient)
                        {
                            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("No ping requests have been received from : {0} : Port: {1} invoking a disconnect [{2}]", cli.ManagerContextKey, cli.RemotePort, ip));
                        }
                        else
                        {
                            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Client is disconnected : {0} : Port: {1} invoking a disconnect [{2}]", cli.ManagerContextKey, cli.RemotePort, ip));
                        }

                        // Shut down the connection.
                        cli.Client.Close();
                        // The queue is closed by key, so a closed queue is an unwanted end state
                        // for a replacement that shares this key.
                        ManagerContext.CloseQueue(cli.ManagerContextKey);

                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Disconnecting connection [{0}] : [{1}]", cli.ManagerContextKey, ip));
                        ActiveConnections.Remove(cli);
                        return;
                    }

                    // The write poll is taken before the read, and it gates sending below; a
                    // socket that cannot accept writes skips sending on this pass.
                    bool canWrite = cli.Client.Client.Poll(0, SelectMode.SelectWrite);

                    // Check for incoming bytes.
                    if (cli.NetStream.DataAvailable)
                    {
                        Byte[] transBuffer = new Byte[64000];
                        // Any bytes received count as activity and refresh the idle timer; their
                        // content is only counted, never parsed.
                        int read = cli.NetStream.Read(transBuffer, 0, 64000);
                        cli.LastCommunicationsEvent = DateTime.Now;

                        // Zero bytes after DataAvailable means the peer closed its end; the loop
                        // keeps running and leaves on a later pass when Connected turns false.
                        if (read == 0)
                        {
                            // The host must have shut down!
                            cli.Client.Close();
                            ManagerContext.CloseQueue(cli.ManagerContextKey);

                        }
                        else
                        {
                            cli.Counter.Increment(CounterTypeEnum.ReadBytes, read);
                            cli.Counter.Increment(CounterTypeEnum.ReadCount, 1);
                            ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Received {0} bytes from {1}: [{2}]", read, cli.ManagerContextKey, ip));
                    
                        }
                    }

                    // Send out any messages to be delivered.
                    if (canWrite)
                    {
                        // The queue is emptied in one burst, and each message is only dequeued
                        // after a successful send, so a failure leaves it at the head.
                        while (ManagerContext.Count(cli.ManagerContextKey) > 0)
                        {
                            OutgoingMessage m = ManagerContext.Peek(cli.ManagerContextKey);
                            ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Send to Id={0} Label={1} To={2} Len={3}: [{4}]", m.Id, m.Label, cli.ManagerContextKey, m.JSonMessage?.Length, ip));
                            if (Configuration.JsonMessageReceiver)
                            {
                                if (!this.Send(cli, m))
                                {
                                    _isConnected = false;

                                    // if it does not require delivery dump message from memory!
                                    if (!m.EnsureDelivery)
                                        ManagerContext.Dequeue(cli.ManagerContextKey);

                                    // An EnsureDelivery message that fails to send stays at the
                                    // head and is retried on a later pass or saved at shutdown.
                                    break;
                                }
                            }
                            else
                            {
                                if (!this.SendBinary(cli, m))
                                {
                                    _isConnected = false;

                                    // if it does not require delivery dump message from memory!
                                    if (!m.EnsureDelivery)
                                        ManagerContext.Dequeue(cli.ManagerContextKey);

                                    break;
                                }
                            }

                            // A successful send also counts as activity, so a client that is only
                            // receiving is not seen as idle.
                            cli.LastCommunicationsEvent = DateTime.Now;

                            // dequeing included a mark all sent operation.
                            ManagerContext.Dequeue(cli.ManagerContextKey);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in this loop closes the queue and the socket, so one bad read or
                    // send ends this client's session.
                    ConfigLogger.Instance.LogInfo(LogCategory, ex);
                    ManagerContext.CloseQueue(cli.ManagerContextKey);

                    ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Disconnecting connection [{0}:{1}] : [{2}]", cli.ManagerContextKey, cli.RemotePort, ip));
                    cli.Client.Close();
                    ActiveConnections.Remove(cli);
                    return;
                }
            }

            // The shutdown signal ends the loop; the connection is closed with it.
            cli.Client.Close();
            ActiveConnections.Remove(cli);
        }

        /// <summary>
        /// Send a message to the receiving client.
        /// </summary>
        /// <param name="ctx">The client context whose stream to send it on.</param>
        /// <param name="m">The message to write to the stream.</param>
        public bool SendBinary(ClientContext ctx, OutgoingMessage m)
        {
            // This is a raw message...
            try
            {
                byte[] rawBytes = m.RawMessage;
                ctx.NetStream.Write(rawBytes, 0, rawBytes.Length);
                ctx.NetStream.Flush();
                ctx.Counter.Increment(CounterTypeEnum.WriteBytes, rawBytes.Length);
                ctx.Counter.Increment(CounterTypeEnum.WriteCount, 1);
                return true;
            }
            catch (Exception ex)
            {
                ConfigLogger.Instance.LogCritical(LogCategory, ex);

                // only set this value if there was an error!
                _isConnected = false;
            }

            // _isConnected is never set to true, so every failed send closes the stream and marks
            // the client as idle.
            if (!_isConnected)
            {
                try
                {
                    ctx.NetStream.Close();
                    ctx.NetStream = null;
                    // Setting the idle flag makes the client thread disconnect on its next pass;
                    // Send leaves this flag unset.
                    ctx.NoCommunicationsWithClient = true;
                }
                catch (Exception ex)
                {
                    ConfigLogger.Instance.LogCritical(LogCategory, ex);
                }
            }

            return false;
        }

        public bool Send(ClientContext ctx, OutgoingMessage m)
        {
            // This is the JSON message.
            string message = m.JSonMessage;

            try
            {
                // ASCII turns each non-ASCII char into a single '?' byte, so tmp.Length always
                // equals message.Length and the copy fits.
                byte[] tmp = System.Text.Encoding.ASCII.GetBytes(message);
                // The extra byte holds a zero that ends each message, so receivers can split the
                // stream on it. For example, "{}" is sent as 3 bytes.
                byte[] msg = new byte[message.Length + 1];
                Array.Copy(tmp, 0, msg, 0, tmp.Length);

                // Terminating Char
                msg[msg.Length - 1] = 0;

                ctx.NetStream.Write(msg, 0, msg.Length);
                ctx.NetStream.Flush();
                ctx.Counter.Increment(CounterTypeEnum.WriteBytes, msg.Length);
                ctx.Counter.Increment(CounterTypeEnum.WriteCount, 1);
                return true;
            }
            catch (Exception ex)
            {
                ConfigLogger.Instance.LogCritical(LogCategory, ex);

                // only set this value if there was an error!
                _isConnected = false;
            }

            if (!_isConnected)
            {
                try
                {
                    ctx.NetStream.Close();
                    ctx.NetStream = null;
                }
                catch (Exception ex)
                {
                    ConfigLogger.Instance.LogCritical(LogCategory, ex);
                }
            }

            return false;
        }

        /// <summary>
        /// The client context...
        /// </summary>
        public class ClientContext
        {
            public ClientCounter Counter { get; set; }
            /// <summary>
            /// Every context gets a counter, so the thread code can use Counter without checking
            /// for null.
            /// </summary>
            public ClientContext()
            {
                Counter = new ClientCounter();
            }

            /// <summary>
            /// The outbound/inbound stream to the host
            /// </summary>
            public NetworkStream NetStream { get; set; }

            /// <summary>
            /// The Client connection to the host
            /// </summary>
            public TcpClient Client { get; set; }

            /// <summary>
            /// The ip address of the remote client
            /// </summary>
            public string ManagerContextKey { get; set; }

            /// <summary>
            /// The remote port number for the client
            /// </summary>
            public int RemotePort { get; set; }

            /// <summary>
            /// The local time that the last send/receive event was processed...
            /// </summary>
            public DateTime LastCommunicationsEvent { get; set; }

            /// <summary>
            /// Flag defining when a client would like to connect to this client if one already exists...
            /// </summary>
            public bool ReplaceClient { get; set; }

            /// <summary>
            /// Flag defining a client as idle...
            /// </summary>
            public bool NoCommunicationsWithClient { get; set; }
        }
        #endregion
    }
}

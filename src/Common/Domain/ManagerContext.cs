/*
 * Keeps one outgoing message queue per remote node in a process-wide static dictionary keyed by IP
 * address. CreateQueue registers a node or refreshes an existing entry, keeping its queued
 * messages. The broadcast Enqueue adds a message to each entry that is connected, or that stores
 * and forwards when the message needs ensured delivery; the per-key methods read or drain one
 * queue. CloseQueue marks an entry disconnected and keeps it only when store-and-forward is on.
 * SaveMessages writes ensured-delivery messages to a folder named after the entry, and
 * RecoverMessages, called by the Node overload of CreateQueue, loads them back.
 */
namespace MessageManagerDataSource.Common.Domain {
    using System;
    using System.Collections.Generic;
    using System.Messaging;
    using BitFactory.Logging;
    using MessageManagerDataSource.Common.Collections.Threaded;
    using Newtonsoft.Json;
    using System.IO;

    public class ManagerContext {

        private const string LogCategory = "ManagerContext";

        public object ClientContext { get; set; }

        /// <summary>
        /// A new context starts disconnected with an empty queue, and EnableStoreAndForward stays
        /// false until it is set.
        /// </summary>
        public ManagerContext() {
            Outgoing = new TQueue<OutgoingMessage>();
            Connected = false;
        }

        public static bool IsShadowMode { get; set; }

        /// <summary>
        /// In the broadcast Enqueue, this chooses whether the logged type is read from the
        /// message's JSON or is the fixed text Binary; it does not change what gets queued.
        /// </summary>
        public static bool JsonMessageReceiver { get; set; }

        private static TDictionary<string, ManagerContext> _QueueList;

        /// <summary>
        /// The dictionary is created on first read, so a null assigned through the setter is
        /// replaced by an empty dictionary on the next access.
        /// </summary>
        public static TDictionary<string, ManagerContext> QueueList {
            get {
                if (_QueueList == null)
                    _QueueList = new TDictionary<string, ManagerContext>();
                return _QueueList;
            }
            set {
                _QueueList = value;
            }
        }

        public TQueue<OutgoingMessage> Outgoing { get; set; }

        public bool EnableStoreAndForward { get; set; }

        public string IpAddress { get; set; }

        public string Name { get; set; }

        public bool Connected { get; set; }

        /// <summary>
        /// Replacing the dictionary drops every registered context together with its unsent
        /// messages, without saving them.
        /// </summary>
        public static void InitializeContext() {
            QueueList = new TDictionary<string, ManagerContext>();
        }

        public static void CreateQueue(Node n, bool connected, string parentFolder) {
            // The entry is keyed by the node's IpAddress. An existing entry keeps its queued
            // messages and only has Connected, Name and the store-and-forward flag overwritten.
            ManagerContext mc = GetQueue(n.IpAddress);
            if (mc == null) {
                mc = new ManagerContext {
                    IpAddress = n.IpAddress,
                    Connected = connected
                };
                QueueList[n.IpAddress] = mc;
            } else {
                mc.Connected = connected;
            }
            // Name must be set before RecoverMessages runs, because the recovery folder path is
            // built from it.
            mc.Name = n.Name;
            QueueList[n.IpAddress].EnableStoreAndForward = n.EnableStoreAndForward;

            // Recovered messages are appended after anything already queued in this context.
            mc.RecoverMessages(parentFolder);
        }

        /// <summary>
        /// Unlike the Node overload, this always marks the entry connected, recovers nothing, and
        /// leaves EnableStoreAndForward as it was (false for a new entry). Name is the address with
        /// each '.' turned into '-', so x.y becomes x-y.
        /// </summary>
        public static ManagerContext CreateQueue(string ipAddress) {
            ManagerContext mc = GetQueue(ipAddress);
            if (mc == null) {
                mc = new ManagerContext {
                    IpAddress = ipAddress,
                    Connected = true,
                };
                QueueList[ipAddress] = mc;
            }
            mc.Name = ipAddress.Replace('.', '-');
            mc.Connected = true;
            return mc;
        }

        public static ManagerContext GetQueue(string cn) {
            if (QueueList.ContainsKey(cn))
                return QueueList[cn];
            else
                return null;
        }

        /// <summary>
        /// This targets one entry whatever its Connected flag says; an unknown key drops the
        /// message silently.
        /// </summary>
        public static void Enqueue(OutgoingMessage cm, string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return;
            mc.Outgoing.Enqueue(cm);
        }

        public static void Enqueue(OutgoingMessage cm) {
            // Example: a disconnected entry with store-and-forward receives messages that have
            // EnsureDelivery set, but not keep-alive pings, whose flag is false. A disconnected
            // entry without store-and-forward receives neither.
            foreach (KeyValuePair<string, ManagerContext> item in QueueList) {
                // Check to see if we are connected or we should queue the message...
                if (item.Value.Connected || (cm.EnsureDelivery && item.Value.EnableStoreAndForward)) {
                    // msgType only feeds the debug log. If JSON parsing throws, the exception is
                    // swallowed and msgType stays empty; the message is queued either way.
                    string msgType = "";
                    
                    if (JsonMessageReceiver) {
                        try {
                            dynamic dn = JsonConvert.DeserializeObject<dynamic>(cm.JSonMessage);
                            msgType = (string)dn.messageType;
                        } catch { }
                    } else {
                        msgType = "Binary";
                    }

                    ConfigLogger.Instance.LogDebug(LogCategory, String.Format("Enqueue to: MsgId={0} Type={1} To={2} Label={3}", cm.Id, msgType, item.Value.Name, cm.Label));
                    item.Value.Outgoing.Enqueue(cm);
                }
            }
        }

        public static OutgoingMessage Dequeue(string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return null;
            return mc.Outgoing.Dequeue();
        }

        public static OutgoingMessage Peek(string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return null;
            return mc.Outgoing.Peek();
        }

        /// <summary>
        /// EnsureDelivery is false, so the broadcast Enqueue hands this only to connected entries
        /// and SaveMessages never writes it. Each call gets a new Id from the constructor.
        /// </summary>
        public static OutgoingMessage CreatePingMessage() {
            return new OutgoingMessage {
                EnsureDelivery = false,
                JSonMessage = @"{ ""messageType"" : ""KEEPALIVE"" }"
            };
        }

        /// <summary>
        /// This returns -1 for an unknown key, so callers can tell it apart from an empty queue,
        /// which gives 0.
        /// </summary>
        public static long Count(string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return -1;
            return mc.Outgoing.Count;
        }

        /// <summary>
        /// An unknown key gives an empty list rather than null, unlike Dequeue and Peek.
        /// </summary>
        public static TList<OutgoingMessage> DequeueAll(string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return new TList<OutgoingMessage>();
            return mc.Outgoing.DequeueAll();
        }

        /// <summary>
        /// This matches on each context's IpAddress property by linear scan instead of by
        /// dictionary key, and logs an error on a miss; GetQueue returns null without logging.
        /// </summary>
        public static ManagerContext FindQueue(string clientIpAddress) {
            foreach (KeyValuePair<string, ManagerContext> q in QueueList) {
                if (q.Value.IpAddress == clientIpAddress)
                    return q.Value;
            }
            ConfigLogger.Instance.LogError(LogCategory, String.Format("Failed to find a queue for: {0}", clientIpAddress));
            return null;
        }

        public static void CloseQueue(string cn) {
            ManagerContext mc = GetQueue(cn);
            if (mc == null)
                return;
            mc.Connected = false;

            // Store-and-forward entries stay registered while disconnected, so the broadcast
            // Enqueue keeps buffering ensured-delivery messages for them. Other entries are
            // removed along with any messages still queued.
            if (!mc.EnableStoreAndForward) {
                QueueList.Remove(mc.IpAddress);
            }
        }

        public static List<string> GetPDICacheFileList(string parentFolder) {
            // The path is joined by plain concatenation, so parentFolder needs a trailing
            // separator: root\ gives root\.PDI-Cache\, while root gives root.PDI-Cache\ beside it.
            string queueFolder = parentFolder + @".PDI-Cache\";
            Directory.CreateDirectory(queueFolder);
            string[] files = Directory.GetFiles(queueFolder, "*.json");
            return new List<string>(files);
        }

        /// <summary>
        /// Each ensured-delivery message is written to its own file without being dequeued, so the
        /// in-memory queue is unchanged; other messages are not saved. File names are the current
        /// ticks, an underscore and the message Id, which RecoverMessages sorts on. Files already
        /// in the folder are left in place.
        /// </summary>
        public void SaveMessages(string parentFolder) {
            string queueFolder = parentFolder + String.Format(@".Outgoing\{0}\", Name);
            Directory.CreateDirectory(queueFolder);
            foreach (OutgoingMessage msg in this.Outgoing) {
                if (msg.EnsureDelivery) {
                    string fileName = String.Format("{0}{1}_{2}.msg", queueFolder, DateTime.Now.Ticks, msg.Id);
                    Serializer<OutgoingMessage>.SerializeObject(fileName, msg);
                }
            }
        }

        public void RecoverMessages(string parentFolder) {
            string queueFolder = parentFolder + String.Format(@".Outgoing\{0}\", Name);
            Directory.CreateDirectory(queueFolder);
            // GetFiles gives no guaranteed order; the names start with the save ticks and the
            // message id, so sorting them restores the order they were saved in.
            string[] files = Directory.GetFiles(queueFolder, "*.msg");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files) {
                // Deserialization errors are not caught here. A failing file stops the loop after
                // the earlier files have already been enqueued and deleted.
                Outgoing.Enqueue(Serializer<OutgoingMessage>.DeSerializeObject(f));
                // A file that cannot be deleted stays in the folder and is loaded again by a later
                // recovery.
                try {
                    File.Delete(f);
                } catch {
                }
            }
        }

    }
}

/*
 * Routes incoming script messages to plugin handlers on a background thread. Start loads
 * IMessageScript types from DLLs in the MessageDefinitions folder into ScriptRoutines, creates the
 * queue and stop handle, then starts Proc. Proc drains MessageList and names a handler for each
 * message with DetermineScriptType. It reports each non-null message to the host and hands
 * registered types to ThreadProc on the thread pool. ThreadProc saves failed messages to a retry
 * or exception folder. Proc reloads the retry folder into the queue at startup and about once a
 * minute, and the static counters it updates are read by Statistics.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using BitFactory.Logging;
using DM.Library.Domain.Interfaces;
using MessageManagerDataSource.Common;
using MessageManagerDataSource.Common.Collections.Threaded;
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Interfaces;
using Newtonsoft.Json;
using System.Threading;

namespace MessageManagerDataSource
{
    public static class ScriptHandlerService
    {
        /// <summary>
        /// Set by Start before the worker thread runs; Proc calls it for every non-null message.
        /// </summary>
        private static IScriptingManagerHost _host = null;
        private const string LogCategory = "ScriptHandlerService";
        /// <summary>
        /// Not used as a time directly: Proc multiplies it by 100 to get a count of loop passes.
        /// </summary>
        private const int RetryEverySeconds = 60;
        /// <summary>
        /// Each wait on ThreadRunning lasts this long, and it is also the unit of the pass count
        /// that times retry reloads.
        /// </summary>
        private const int DelayInMillseconds = 10;

        /// <summary>
        /// Message List
        /// </summary>
        public static TQueue<ScriptContext> MessageList
        {
            get;
            set;
        }
        /// <summary>
        /// Kill the thread
        /// </summary>
        public static EventWaitHandle ThreadRunning
        {
            get;
            set;
        }
        /// <summary>
        /// Statistics 
        /// </summary>
        public static long MessageCounter
        {
            get;
            set;
        }
        /// <summary>
        /// Counts messages that got no handler name. ErrorMessage counts failures reported by
        /// handlers in ThreadProc. RetryMessage counts retry files reloaded and is not reset by
        /// Proc.
        /// </summary>
        public static long UnknownMessage
        {
            get;
            set;
        }
        public static long ErrorMessage
        {
            get;
            set;
        }
        public static long RetryMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by script Name and filled by EnumerateRoutines. It picks the handler by name and,
        /// in length mode, is searched by MessageLength.
        /// </summary>
        public static TDictionary<string, IMessageScript> ScriptRoutines
        {
            get;
            set;
        }
        public static Thread CurrentThread
        {
            get;
            set;
        }

        /// <summary>
        /// Body of the worker thread, running until ThreadRunning is set. A message enqueued while
        /// the inner loop is draining is taken in the same drain.
        /// </summary>
        public static void Proc()
        {
            MessageCounter = 0;
            UnknownMessage = 0;
            ErrorMessage = 0;

            int passesSinceRetry = 0;
            int runEvery = 100;

            #region Initialize variables
            // Loads retry files from earlier runs into the queue before the loop starts.
            ProcessRetryMessages();

            
            // List out the loaded modules
            foreach (KeyValuePair<string, IMessageScript> pair in ScriptRoutines)
            {
                ConfigLogger.Instance.LogInfo(LogCategory, "Active Script Routines: MessageHandler: [" + pair.Key + "] = " + pair.Value.Name);
            }
            #endregion

            // WaitOne returns true once the handle is set, ending the loop. Otherwise it times out
            // after 10 ms and the queue is checked again.
            while (!ThreadRunning.WaitOne(DelayInMillseconds))
            {
                while (MessageList.Count > 0)
                {
                    ScriptContext ctx = MessageList.Dequeue();
                    MessageCounter++;
                    
                    // A failure in the host or in saving a message is only logged, so the loop
                    // goes on with the next message.
                    try
                    {
                        // An empty name covers a null context, an empty body, JSON without a
                        // usable type field, or no length match.
                        var messageType = DetermineScriptType(ctx);
                        if (string.IsNullOrEmpty(messageType))
                        {
                            ConfigLogger.Instance.LogError(LogCategory, "Unknown message: " + messageType);
                            UnknownMessage++;
                            // A null context has no body to save or pass on.
                            if (ctx == null) continue;
                            // Saved as the raw body with no script name in the Undefined folder.
                            // The host then gets the message under a fixed type name.
                            SaveMessageTo(MessageStateEnum.Undefined, ctx, null, false);
                            _host.CreateMessage(ctx.ReceivedFrom, "MessageManager_Undefined", ctx.MessageBody);
                        }
                        else
                        {
                            _host.CreateMessage(ctx.ReceivedFrom, messageType, ctx.MessageBody);
                            // The host has already been told of the message even when no handler
                            // is registered under its name. Only registered names go on to a pool
                            // thread.
                            if (ScriptRoutines.ContainsKey(messageType))
                                ThreadPool.QueueUserWorkItem(ThreadProc, new ScriptThreadState { Script = ScriptRoutines[messageType], ScriptContextState = ctx });
                        }
                    }
                    catch (Exception ex)
                    {
                        ConfigLogger.Instance.LogCritical(LogCategory, ex);
                    }
                }
                // The counter counts loop passes: 100 * 60 = 6000 passes of at least 10 ms each,
                // roughly once a minute when idle.
                if (passesSinceRetry >= (runEvery * RetryEverySeconds))
                {
                    // Reset after each reload, so the next reload needs another 6000 passes.
                    ProcessRetryMessages();
                    passesSinceRetry = 0;
                }
                else passesSinceRetry++;
            }
        }

        private static void ProcessRetryMessages()
        {
            // Builds the same path SaveMessageTo uses for the RetryProcessing state: the root
            // folder string, then '.RetryProcessing\\'.
            string rootpath = DataSource.GetRootMessageFolder() + "." + MessageStateEnum.RetryProcessing.ToString() + "\\";

            // Read in any existing retry messages
            if (!Directory.Exists(rootpath))
            {
                Directory.CreateDirectory(rootpath);
            }

            string[] files = Directory.GetFiles(rootpath, "*.*");

            if (files.Length > 0)
            {
                var retryMessages = new TList<ScriptContext>();
                foreach (string filename in files)
                {
                    try
                    {
                        // A file that fails to read or parse is logged at debug level and left in
                        // place, so every later pass tries it again.
                        var ctx = Serializer<ScriptContext>.DeSerializeAsJson(filename);
                        RetryMessage++;
                        // Deleted before queueing, so the message lives only in memory until
                        // handled. A renewed failure writes a new file.
                        File.Delete(filename);
                        // Grows by one on every reload; nothing here limits it.
                        ctx.ExecutionAttempt++;
                        retryMessages.Add(ctx);
                    }
                    catch (Exception ex)
                    {
                        ConfigLogger.Instance.LogDebug(LogCategory, ex);
                    }
                }

                // All reloaded contexts are added together after every file has been read.
                MessageList.EnqueueAll(retryMessages);
            }
        }

        /// <summary>
        /// Writes ctx into a folder named for the state, beside the root folder. Example: state
        /// RetryProcessing and script A give a file named A-&lt;ticks&gt;_&lt;guid&gt; in the
        /// .RetryProcessing folder. Without a script name the file is just
        /// &lt;ticks&gt;_&lt;guid&gt;.
        /// </summary>
        private static void SaveMessageTo(MessageStateEnum messageStateEnum, ScriptContext ctx, string scriptName, bool saveAsJson = true)
        {
            // Ticks and a unique id, as ManagerContext.SaveMessages names its files, so two saves in
            // the same moment each keep their own file.
            var strDate = string.Format("{0}_{1}", DateTime.Now.Ticks, Guid.NewGuid());
            // CreateDirectory does nothing when the folder exists, so each save can ensure it.
            Directory.CreateDirectory(DataSource.GetRootMessageFolder() + "." + messageStateEnum.ToString());
            string filename;
            if (string.IsNullOrEmpty(scriptName))
                filename = string.Format("{0}.{1}\\{2}", DataSource.GetRootMessageFolder(), messageStateEnum, strDate);
            else
                filename = string.Format("{0}.{1}\\{2}-{3}", DataSource.GetRootMessageFolder(), messageStateEnum, scriptName, strDate);

            // JSON keeps the whole context, which ProcessRetryMessages needs to read it back. The
            // raw form keeps only the body.
            if (saveAsJson)
            {
                File.WriteAllText(filename, JsonConvert.SerializeObject(ctx));
            }
            else
            {
                File.WriteAllText(filename, ctx.MessageBody);
            }

            // Exception saves also write the bare body to a second file, named by adding '.json',
            // beside the full context.
            if (messageStateEnum == MessageStateEnum.Exception)
            {
                filename += ".json";
                File.WriteAllText(filename, ctx.MessageBody);
            }
        }

        /// <summary>
        /// Runs one handler on a pool thread. Success ends quietly. A reported failure is saved for
        /// retry or as an exception. A thrown exception is logged and saved as an exception under
        /// the script name, or 'Undefined' if none.
        /// </summary>
        private static void ThreadProc(Object stateInfo)
        {
            ScriptThreadState state = (ScriptThreadState)stateInfo;
            try
            {
                var script = state.Script;
                var result = script.Execute(state.ScriptContextState);

                // Test for successful messages execution
                if (result.Success) return;

                // Failure reported by the handler
                ErrorMessage++;

                // Copied into the context before saving so the saved JSON carries the failure
                // details.
                state.ScriptContextState.ErrorMessage = result.ResultMessage;
                state.ScriptContextState.StackTrace = result.StackTrace;

                // This scenario did no fully fail, so re-create the message for later processing
                if (result.RetryFailure)
                {
                    // Lands in the retry folder, where ProcessRetryMessages finds it and queues it
                    // again.
                    SaveMessageTo(MessageStateEnum.RetryProcessing, state.ScriptContextState, script.Name);
                }
                else
                {
                    SaveMessageTo(MessageStateEnum.Exception, state.ScriptContextState, script.Name);
                }
            }
            catch (Exception ex)
            {
                var strName = "Undefined";
                ConfigLogger.Instance.LogCritical(ex);
                try
                {
                    // Exception/Errors are to be written out as json files
                    if (state != null)
                    {
                        if (state.Script != null)
                            if (!string.IsNullOrEmpty(state.Script.Name))
                                strName = state.Script.Name;
                        // A failure during this save is caught and logged below, so the pool
                        // thread still ends normally.
                        SaveMessageTo(MessageStateEnum.Exception, state.ScriptContextState, strName);
                    }
                }
                catch (Exception ex1)
                {
                    ConfigLogger.Instance.LogCritical(ex1);
                }
            }
        }
        /// <summary>
        /// Determines a scripts type based on JSON deserialized object or byte-length
        /// </summary>
        private static string DetermineScriptType(ScriptContext ctx)
        {
            string result;
            // Null contexts and empty bodies give an empty name, which Proc counts as unknown.
            if (ctx == null)
            {
                ConfigLogger.Instance.LogError(LogCategory, "Received NULL script context.");
                result = "";
            }
            else if (string.IsNullOrEmpty(ctx.MessageBody))
            {
                ConfigLogger.Instance.LogError(LogCategory, string.Format("Received empty script message from {0}.", ctx.ReceivedFrom));
                result = "";
            }
            else
            {
                // In JSON mode the type comes from a field in the body. Otherwise the raw byte
                // length picks the handler.
                if (Configuration.JsonMessageReceiver)
                {
                    try
                    {
                        dynamic jsonDeserialized = JsonConvert.DeserializeObject(ctx.MessageBody);
                        // messageId OR MessageId OR messageType OR MessageType
                        string messageType = (string)(jsonDeserialized.messageId ?? jsonDeserialized.MessageId ?? jsonDeserialized.messageType ?? jsonDeserialized.MessageType);
                        // If none of the four fields exists, the cast yields null and Trim throws,
                        // so the catch below returns an empty name. Example: {"messageId":" Temp
                        // "} gives "Temp".
                        result = messageType.Trim();
                    }
                    catch (Exception ex)
                    {
                        ConfigLogger.Instance.LogCritical(LogCategory, ex);
                        // The parse error details are kept on the context object itself.
                        ctx.ErrorMessage = ex.Message;
                        ctx.StackTrace = ex.StackTrace;
                        result = "";
                    }
                }
                else
                {
                    // The first handler in dictionary order whose MessageLength equals the raw
                    // byte count wins, and its Name is returned at once.
                    foreach (KeyValuePair<string, IMessageScript> pair in ScriptRoutines)
                    {
                        if (pair.Value.MessageLength == ctx.MessageRaw.Length)
                        {
                            return pair.Value.Name;
                        }
                    }
                    // A handler with MessageLength -1 catches lengths no other handler matches.
                    // SingleOrDefault throws if more than one such handler is loaded, and Proc's
                    // catch then logs it.
                    IMessageScript script = ScriptRoutines.Values.SingleOrDefault(s => s.MessageLength == -1);
                    if (script != null)
                    {
                        result = script.Name;
                    }
                    else
                    {
                        ConfigLogger.Instance.LogError(LogCategory, string.Format("Invalid MessageType or MessageLength = {0}", ctx.MessageLength));
                        result = "";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the host, loads the plugins, then starts the worker thread. The queue, dictionary
        /// and stop handle are created before the thread starts, which Proc and Stop rely on.
        /// </summary>
        internal static void Start(IScriptingManagerHost host)
        {
            _host = host;
            // The configuration is copied into ManagerContext before any plugin is loaded or run.
            ManagerContext.IsShadowMode = Configuration.ShadowMode;
            ManagerContext.JsonMessageReceiver = Configuration.JsonMessageReceiver;

            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Message plugins running in ShadowMode=[{0}].", ManagerContext.IsShadowMode));
            MessageList = new TQueue<ScriptContext>();
            ScriptRoutines = new TDictionary<string, IMessageScript>();
            // Must come after ScriptRoutines is created, since it fills that dictionary.
            EnumerateRoutines();

            // Launch thread
            ConfigLogger.Instance.LogInfo(LogCategory, "Starting message plugin thread.");
            // Made before the thread starts, so a Stop right after Start sets the handle that Proc
            // waits on. A manual-reset handle stays signalled once set, so every later WaitOne
            // returns true and the loop exits for good.
            ThreadRunning = new EventWaitHandle(false, EventResetMode.ManualReset, Guid.NewGuid().ToString());
            CurrentThread = new Thread(Proc);
            CurrentThread.Start();
        }

        /// <summary>
        /// Reads in definitions of the sensor messages. 
        /// </summary>
        private static void EnumerateRoutines()
        {
            // The subfolder name is appended to the root path string as it stands.
            string rootpath = DataSource.GetRootMessageFolder() + "MessageDefinitions\\";

            // Errors here are ignored. The check below tries once more and lets a second failure
            // throw.
            try
            {
                Directory.CreateDirectory(rootpath);
            }
            catch
            {

            }

            // Read in the plugin assemblies
            if (!Directory.Exists(rootpath)) Directory.CreateDirectory(rootpath);
            string[] files = Directory.GetFiles(rootpath, "*.dll");

            foreach (var file in files)
            {
                // An exception from loading an assembly or reading its types is not caught here,
                // so it ends Start before the thread is launched.
                var assembly = Assembly.LoadFile(file);

                // Only concrete classes implementing IMessageScript are taken. Activator needs
                // each to have a public parameterless constructor.
                IEnumerable<Type> types = assembly.GetTypes().Where(type => typeof(IMessageScript).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract);
                foreach (Type type in types)
                {
                    var script = (IMessageScript)Activator.CreateInstance(type);
                    var setting = ConfigurationManager.AppSettings[script.Name];
                    // A handler is skipped only when its appSettings entry under its Name is
                    // exactly 'disable'; missing or other values keep it. A later type with the
                    // same Name replaces an earlier one.
                    if (string.IsNullOrEmpty(setting) || setting != "disable")
                    {
                        ScriptRoutines[script.Name] = script;
                        if (Configuration.JsonMessageReceiver)
                            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Found ScriptHandler: {0} in assembly: {1}", script.Name, assembly.FullName));
                        else
                            ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Found ScriptHandler: {0} in assembly: {1}  messageLength: {2}", script.Name, assembly.FullName, ScriptRoutines[script.Name].MessageLength));
                    }
                    else
                    {
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("DISABLED ScriptHandler: {0} in assembly: {1}", script.Name, assembly.FullName));

                    }
                }
            }
        }
    }
}

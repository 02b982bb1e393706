using DM.Library.Domain;
using System;
using System.IO;
using System.Linq;

using BitFactory.Logging;
using DM.Library.Domain.Interfaces;
using MessageManagerDataSource.Common.Domain;

namespace MessageManagerDataSource
{
    /// <summary>
    /// A data source loaded by a scripting host; Initialize must be called before Start so the
    /// script handler gets the host.
    /// </summary>
    public class DataSource : IScriptingDataSource
    {
        #region Private Constants

        /// <summary>
        /// The log category for this application
        /// </summary> 
        private const string LogCategory = "Main_Program";
        #endregion

        #region Private Members

        /// <summary>
        /// Handler for incoming connections
        /// </summary>
        private static MessageReader messageReader;

        /// <summary>
        /// Handler for outgoing connections
        /// </summary>
        private static MessageWriter messageWriter;

        // host process
        private IScriptingManagerHost _host = null;
        #endregion

        #region Public Properties

        /// <summary>
        /// Thread to handle incoming connections
        /// </summary>
        public static MessageReader MessageReader
        {
            get { return messageReader; }
        }

        /// <summary>
        /// Thread to handle outgoing connections
        /// </summary>
        public static MessageWriter MessageWriter
        {
            get { return messageWriter; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Looks up the root message folder path from the settings element.  The path is validated during this call.
        /// </summary>
        /// <returns>The absolute to the Root message folder folder</returns>
        public static string GetRootMessageFolder()
        {
            // With no root configured, the application's base directory is returned, and it is
            // never checked or created.
            if (string.IsNullOrEmpty(Configuration.ApplicationRootFolder))
                return AppDomain.CurrentDomain.BaseDirectory;

            string root = Configuration.ApplicationRootFolder;

            try
            {
                // A trailing separator is added so callers can append file names straight onto the
                // path, such as "MessageNodes.xml".
                if (!root.EndsWith("\\") && !root.EndsWith("/"))
                    root += "\\";

                // Errors from creating the folder are swallowed, so the path is returned even if
                // it does not exist.
                if (!Directory.Exists(root))
                    Directory.CreateDirectory(root);
            }
            catch { }

            return root;
        }

        public void Initialize(IScriptingManagerHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Begin execution of the message services.  This handles all threading and queue processing.
        /// </summary>
        public void Start()
        {
            ConfigLogger.Instance.LogInfo(LogCategory, "Startup application");

            // Start the queue & store and forward handler...
            ManagerContext.InitializeContext();
            // The queue context is set up before the services and listeners start, because all of
            // them work on the queues.
            ScriptHandlerService.Start(_host);
            ScriptTaskService.Start();

            // Begin by spinning up the incoming message reader
            messageReader = new MessageReader(Configuration.IncomingMessagePortNumber);

            // We will start a write thread to handle messages to clients
            messageWriter = new MessageWriter(Configuration.OutgoingMessagePortNumber);
            // The reader is not started here; only the writer gets a thread started by this
            // method.
            messageWriter.StartWriterThread();
        }

        
        /// <summary>
        /// Signal all threads to dump their work and close the application.
        /// </summary>
        public void Stop()
        {
            // Log the shutdown request.
            ConfigLogger.Instance.LogInfo(LogCategory, "Service signalled for shutdown.");

            // Set external write loop to stop listening for events
            messageWriter.ServerListening.Set();
            // Both loops are signalled before any Join, so they can shut down at the same time
            // instead of one after another.
            messageReader.ServerListening.Set();

            // Setting ThreadRunning is the stop signal; this service's thread is joined last.
            ScriptHandlerService.ThreadRunning.Set();
            ScriptTaskService.Stop();

            // Wait for all external threads to die
            ConfigLogger.Instance.LogInfo(LogCategory, "Waiting for threads to terminate.");
            
            // Wait for the external output thread to die
            messageWriter.WriterThread.Join();

            // Wait for the external message subscribtion listeners...
            messageReader.ListenThread.Join();

            // wait for the outgoing script processor...
            ScriptHandlerService.CurrentThread.Join();
            
            // Last log action
            ConfigLogger.Instance.LogInfo(LogCategory, "MessageListener has stopped listening");
        }

        public DataSourceState GetState()
        {
            DataSourceState result = new DataSourceState();

            return result;
        }
        #endregion
    }
}

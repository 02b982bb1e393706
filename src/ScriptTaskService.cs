/*
 * Loads ITask plugins from the MessageDefinitions folder and runs each on its own thread. Start
 * fills TaskRoutines through EnumerateRoutines, initializes each task with one shared
 * MessageManagerContext, and starts its Execute on a new thread. Stop asks every task to stop,
 * sets its ServiceRunning handle, then joins the threads until all have ended. Stop relies on
 * Start having set TaskRoutines and every CurrentThread.
 */
using BitFactory.Logging;
using MessageManagerDataSource.Common.Collections.Threaded;
using MessageManagerDataSource.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace MessageManagerDataSource
{
    public class ScriptTaskService
    {
        private const string LogCategory = "ScriptTaskService";
        private const int RetryEverySeconds = 60;
        private const int DelayInMillseconds = 10;

        public static TDictionary<string, ITask> TaskRoutines
        {
            get;
            set;
        }

        #region Start - Stop
        public static void Stop()
        {
            var currentThreads = new List<ITask>();

            foreach (var item in TaskRoutines)
            {
                // Every task is told to stop and signalled before any join, so all of them wind
                // down in parallel.
                item.Value.Stop();
                item.Value.ServiceRunning.Set();

                currentThreads.Add(item.Value);
            }

            // Passes repeat until every task's thread has ended; a task that misses its 10-second
            // Join is logged and waited for again on the next pass.
            while (currentThreads.Count > 0)
            {
                for (int iterate = 0; iterate < currentThreads.Count; iterate++)
                {
                    // Join returns false if the thread is still running after 10 seconds.
                    if (currentThreads[iterate].CurrentThread.Join(10000))
                    {
                        ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Task {0} is shutdown", currentThreads[iterate].Name));
                        // Decrementing iterate makes up for the removal, so the item shifted into
                        // this index is not skipped.
                        currentThreads.Remove(currentThreads[iterate]);
                        iterate--;
                    }
                    else
                        ConfigLogger.Instance.LogDebug(LogCategory, string.Format("Task {0} is timeout...still waiting for shutdown", currentThreads[iterate].Name));
                }
            }
            ConfigLogger.Instance.LogDebug(LogCategory, "All tasks have shutdown.");
        }
        public static void Start()
        {
            TaskRoutines = new TDictionary<string, ITask>();
            EnumerateRoutines();

            // Launch threads
            ConfigLogger.Instance.LogInfo(LogCategory, "Starting message plugin thread.");

            // This one context object is shared by all tasks.
            MessageManagerContext ctx = new MessageManagerContext();

            foreach (var item in TaskRoutines)
            {
                try
                {
                    // An Initialize failure is only logged, and the task's thread is still
                    // started.
                    item.Value.Initialize(ctx);
                }
                catch (Exception ex)
                {
                    ConfigLogger.Instance.LogCritical(ex);
                }
                item.Value.CurrentThread = new Thread(item.Value.Execute);
                item.Value.CurrentThread.Start();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Reads in definitions of the sensor messages. 
        /// </summary>
        private static void EnumerateRoutines()
        {
            // Path.Combine inserts a separator between the root and the subfolder when one is
            // needed.
            string rootpath = Path.Combine(DataSource.GetRootMessageFolder(), @"MessageDefinitions\");
            try
            {
                Directory.CreateDirectory(rootpath);
            }
            catch (Exception)
            {
                
            }
            // Adds the plugin folder to the app domain's private probing path, so the runtime also
            // looks there when resolving assemblies.
            AppDomain.CurrentDomain.AppendPrivatePath(rootpath);

            // Read in the plugin assemblies
            if (!Directory.Exists(rootpath)) Directory.CreateDirectory(rootpath);
            string[] files = Directory.GetFiles(rootpath, "*.dll");

            foreach (var file in files)
            {
                var assembly = Assembly.LoadFile(file);
                
                // Only concrete classes implementing ITask are taken, and each needs a public
                // parameterless constructor.
                IEnumerable<Type> types = assembly.GetTypes().Where(type => typeof(ITask).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract);
                foreach (Type type in types)
                {
                    var script = (ITask)Activator.CreateInstance(type);
                    var setting = ConfigurationManager.AppSettings[script.Name];
                    // Same rule as for handlers: only an appSettings value of exactly 'disable'
                    // under the task's Name skips it.
                    if (string.IsNullOrEmpty(setting) || setting != "disable")
                    {
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("Found Task: {0} Assembly: {1}", script.Name, assembly.FullName));
                        // A later task with the same Name replaces an earlier one.
                        TaskRoutines[script.Name] = script;
                    }
                    else
                    {
                        ConfigLogger.Instance.LogInfo(LogCategory, string.Format("DISABLED Task: {0} Assembly: {1}", script.Name, assembly.FullName));

                    }
                }
            }
        }
        #endregion
    }
}

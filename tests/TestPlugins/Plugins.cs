// Message scripts and tasks that the tests load from <root>MessageDefinitions\.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BitFactory.Logging;
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Interfaces;

namespace TestPlugins
{
    /// <summary>
    /// The members the test scripts share: an abstract IMessageScript, which the loader passes over.
    /// </summary>
    public abstract class TestScript : IMessageScript
    {
        public abstract string Name { get; }
        public virtual long MessageLength { get { return 0; } }
        public virtual ScriptResult Execute(ScriptContext ctx) { return new ScriptResult { Success = true }; }
        public List<InfoParameter> GetScriptHandlerInfo() { return new List<InfoParameter>(); }
    }

    public class RetryScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Retry"; } }
        public override ScriptResult Execute(ScriptContext ctx) { return new ScriptResult { RetryFailure = true, ResultMessage = "retry later" }; }
    }

    public class RejectScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Reject"; } }
        public override ScriptResult Execute(ScriptContext ctx) { return new ScriptResult { ResultMessage = "rejected" }; }
    }

    public class ThrowScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Throw"; } }
        public override ScriptResult Execute(ScriptContext ctx) { throw new InvalidOperationException("thrown"); }
    }

    public class DisabledScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Disabled"; } }
    }

    /// <summary>Sends the message body back to every client as a message that must be delivered.</summary>
    public class ForwardScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Forward"; } }
        public override ScriptResult Execute(ScriptContext ctx)
        {
            ManagerContext.Enqueue(new OutgoingMessage { EnsureDelivery = true, JSonMessage = ctx.MessageBody });
            return new ScriptResult { Success = true };
        }
    }

    /// <summary>Fixed-length scripts: eight bytes, and the catch-all that echoes the raw bytes.</summary>
    public class EightScript : TestScript, IMessageScript
    {
        public override string Name { get { return "Eight"; } }
        public override long MessageLength { get { return 8; } }
    }

    public class EchoRawScript : TestScript, IMessageScript
    {
        public override string Name { get { return "EchoRaw"; } }
        public override long MessageLength { get { return -1; } }
        public override ScriptResult Execute(ScriptContext ctx)
        {
            ManagerContext.Enqueue(new OutgoingMessage { RawMessage = ctx.MessageRaw });
            return new ScriptResult { Success = true };
        }
    }

    /// <summary>A task interface of the plug-in's own, which the loader passes over.</summary>
    public interface IRecordingTask : ITask { }

    /// <summary>
    /// A task that writes what happens to it to &lt;RootFolder&gt;task-&lt;Name&gt;.log, and whose thread
    /// runs on for StopDelay milliseconds after ServiceRunning is set.
    /// </summary>
    public class RecorderTask : IRecordingTask
    {
        private string _log;
        public EventWaitHandle ServiceRunning { get; set; }
        public Thread CurrentThread { get; set; }
        public virtual string Name { get { return "Recorder"; } }
        protected virtual int StopDelay { get { return 0; } }

        public void Initialize(IMessageManager mgr)
        {
            ServiceRunning = new EventWaitHandle(false, EventResetMode.ManualReset);
            _log = mgr.RootFolder + "task-" + Name + ".log";
            File.WriteAllText(_log, "Initialize " + mgr.RootFolder + "\n");
        }

        public void Execute()
        {
            File.AppendAllText(_log, "Execute\n");
            ServiceRunning.WaitOne();
            Thread.Sleep(StopDelay);
            File.AppendAllText(_log, "Ended\n");
            ConfigLogger.Instance.LogInfo(Name, "Task thread ended");
        }

        public void Stop() { File.AppendAllText(_log, "Stop\n"); }

        public List<InfoParameter> GetTaskInfo() { return new List<InfoParameter>(); }
    }

    public class SlowStopTask : RecorderTask
    {
        public override string Name { get { return "SlowStop"; } }
        protected override int StopDelay { get { return 12000; } }
    }
}

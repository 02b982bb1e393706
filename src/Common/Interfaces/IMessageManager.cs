/*
 * Defines the contracts for a manager and what it runs. The manager exposes a root folder; a
 * script executes against a ScriptContext and returns a ScriptResult; a task receives the manager
 * through Initialize, has Execute and Stop, and exposes its thread and a running wait handle.
 * Scripts and tasks both describe themselves as InfoParameter lists.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using MessageManagerDataSource.Common.Domain;

namespace MessageManagerDataSource.Common.Interfaces
{
    public interface IMessageManager {
        string RootFolder {get;}
    }
    public interface IMessageScript {
        string Name {get;}
        Int64 MessageLength { get; }
        ScriptResult Execute(ScriptContext ctx);
        List<InfoParameter> GetScriptHandlerInfo();
    }
    public interface ITask {
        void Initialize(IMessageManager mgr);
        void Execute();
        void Stop();

        EventWaitHandle ServiceRunning { get; set; }
        String Name { get; }
        Thread CurrentThread { get; set; }

        List<InfoParameter> GetTaskInfo();
    }
}

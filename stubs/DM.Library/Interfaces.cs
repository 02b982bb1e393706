/*
 * Stand-in for the scripting host's library, which cannot be had here. It holds only the types
 * the data source names: the host a data source hands its messages to, the contracts the data
 * source and the queue library implement for the host, and the state the host asks for.
 */

namespace DM.Library.Domain
{
    /// <summary>
    /// The state a data source reports to the host; the data source sets none of it.
    /// </summary>
    public class DataSourceState
    {
    }
}

namespace DM.Library.Domain.Interfaces
{
    /// <summary>
    /// The host that loads a data source and is given each message it receives.
    /// </summary>
    public interface IScriptingManagerHost
    {
        void CreateMessage(string receivedFrom, string messageType, string body);
    }

    /// <summary>
    /// A data source the host loads, initializes, starts and stops.
    /// </summary>
    public interface IScriptingDataSource
    {
        void Initialize(IScriptingManagerHost host);
        void Start();
        void Stop();
        DataSourceState GetState();
    }

    /// <summary>
    /// A queue library through which the host sends outgoing messages.
    /// </summary>
    public interface IQueueLibrary
    {
        void Initialize(IScriptingManagerHost host);
        void Enqueue(string queuename, string data, string messageLabel);
        void Enqueue(string queuename, string data, string messageLabel, string userDefinedValue);
        void Enqueue<T>(string queuename, T data, string messageLabel);
        void Enqueue<T>(string queuename, T data, string messageLabel, string userDefinedValue);
        void Trace(bool enable, string targetFolder);
    }
}

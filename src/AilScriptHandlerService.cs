/*
 * Holds one process-wide queue of script contexts, and each new instance replaces that static
 * queue with a new empty one.
 */
using MessageManagerDataSource.Common.Collections.Threaded;
using MessageManagerDataSource.Common.Domain;

namespace MessageManagerDataSource
{
    public class AilScriptHandlerService
    {
        public AilScriptHandlerService()
        {
            MessageList = new TQueue<ScriptContext>();
        }

        public static TQueue<ScriptContext> MessageList { get; set; }
    }
}

/*
 * Pairs a handler with the message context it runs on, as the single state object passed to a pool
 * thread.
 */
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Interfaces;

namespace MessageManagerDataSource
{
    public class ScriptThreadState
    {
        public IMessageScript Script
        {
            get;
            set;
        }

        public ScriptContext ScriptContextState
        {
            get;
            set;
        }
    }
}

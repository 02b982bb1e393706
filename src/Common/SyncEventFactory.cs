/*
 * Gives processes a shared named event: open it if it exists, create it if not, or poll until
 * another process creates it.
 */
using System.Threading;

namespace MessageManagerDataSource.Common
{
    public class SyncEventFactory
    {
        /// <summary>
        /// An existing event keeps its own state and reset mode; initialState and mode take effect
        /// only when this call creates the event. If another process creates it between the failed
        /// open and the constructor, the constructor opens that event instead.
        /// </summary>
        public static EventWaitHandle OpenOrCreate(string name, bool initialState, EventResetMode mode)
        {
            EventWaitHandle eventHandle = null;

            try
            {
                eventHandle = EventWaitHandle.OpenExisting(name);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                eventHandle = new EventWaitHandle(initialState, mode, name);
            }
            return eventHandle;
        }

        /// <summary>
        /// Returns null instead of throwing when no event has that name; other open failures still
        /// throw.
        /// </summary>
        public static EventWaitHandle OpenExisting(string name)
        {
            EventWaitHandle eventHandle = null;
            try
            {
                eventHandle = EventWaitHandle.OpenExisting(name);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return null;
            }
            return eventHandle;
        }

        /// <summary>
        /// Polls every 50 ms with no timeout, blocking the caller until the event exists.
        /// </summary>
        public static EventWaitHandle OpenOrWait(string name)
        {
            EventWaitHandle eventHandle = null;
            while (eventHandle == null)
            {
                try
                {
                    eventHandle = EventWaitHandle.OpenExisting(name);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    Thread.Sleep(50);
                }
            }
            return eventHandle;
        }


    }
}

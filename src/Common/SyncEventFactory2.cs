/*
 * Opens or creates named system events so that separate processes can signal each other by name.
 */
using System.Threading;

namespace MessageManagerDataSource.Common
{
    public class SyncEventFactory2
    {



       

        /// <summary>
        /// If the event already exists, the passed state and mode are ignored; if another process
        /// creates it between the failed open and the constructor, the constructor opens that event
        /// instead.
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
        /// A null result means the event does not exist; other open failures still throw.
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
        /// Retries every 50 ms indefinitely, so it returns only once the event exists.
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

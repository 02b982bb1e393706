/*
 * Takes a snapshot of ScriptHandlerService's counters, its queue length, and the loaded handler
 * and task names at construction. Later changes in the services are not reflected. Folders is left
 * null and both client lists start empty.
 */
using System.Collections.Generic;
using MessageManagerDataSource.Common;

namespace MessageManagerDataSource
{
    public class Statistics
    {
        public Statistics()
        {
            WriterClients = new List<ClientCounter>();
            ReaderClients = new List<ClientCounter>();

            // Reads MessageList, ScriptRoutines and TaskRoutines directly, so both services must
            // have been started first.
            PendingMessages = ScriptHandlerService.MessageList.Count;
            TotalMessages = ScriptHandlerService.MessageCounter;
            UnknownMessage = ScriptHandlerService.UnknownMessage;
            ErrorMessage = ScriptHandlerService.ErrorMessage;

            string tempstr = "";
            foreach (var key in ScriptHandlerService.ScriptRoutines.Keys)
            {
                // Every name is followed by a comma, the last included: keys A and B give "A,B,",
                // and no keys give "".
                tempstr += key + ",";
            }
            MessageTypes = tempstr;

            tempstr = "";
            foreach (var key in ScriptTaskService.TaskRoutines.Keys)
            {
                tempstr += key + ",";
            }
            TaskTypes = tempstr;
        }

        public string TaskTypes
        {
            get;
            set;
        }

        public long PendingMessages
        {
            get;
            set;
        }

        public long TotalMessages
        {
            get;
            set;
        }

        public long UnknownMessage
        {
            get;
            set;
        }

        public long ErrorMessage
        {
            get;
            set;
        }

        public string MessageTypes
        {
            get;
            set;
        }

        public string Folders
        {
            get;
            set;
        }

        public List<ClientCounter> ReaderClients
        {
            get;
            set;
        }

        public List<ClientCounter> WriterClients
        {
            get;
            set;
        }

    }
}

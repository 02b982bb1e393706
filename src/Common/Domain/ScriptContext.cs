using System;

namespace MessageManagerDataSource.Common.Domain
{
    /// <summary>
    /// Define a set of properties that can be used in the
    /// script.
    /// </summary>
    [Serializable]
    public class ScriptContext
    {
       

        public String MessageName { get; set; }

        public String ReceivedFrom { get; set; }
           
        public String MessageBody { get; set; }

        public Byte[] MessageRaw { get; set; }

        public String messageType { get; set; }

        public Int64 ExecutionAttempt { get; set; }

        public String ErrorMessage { get; set; }
        public String StackTrace { get; set; }

        public Int64 MessageLength { get; set; }

        public String RootFolder { get; set; }
    }
}

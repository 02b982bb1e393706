/*
 * Implements IQueueLibrary by wrapping each payload and its label in an OutgoingMessage and
 * handing it to ManagerContext.Enqueue. The generic overloads first serialize the data to JSON
 * with Json.NET, while the string overloads pass the text through as given. Initialize and Trace
 * only record the host and the trace settings in fields.
 */
using DM.Library.Domain.Interfaces;
using MessageManagerDataSource.Common.Domain;
using Newtonsoft.Json;

using System.Diagnostics;

namespace MessageManagerDataSource
{
    public class QueueClient : IQueueLibrary
    {
        private IScriptingManagerHost _host;     // host must be set
        private bool _enable = false;
        private string _targetFolder = null;

		/// <summary>  
		/// constructor 
		/// </summary> 
		public QueueClient()
		{
		}

        public void Enqueue(string queuename, string data, string messageLabel, string userDefinedValue)
        {
            var m = new OutgoingMessage();

            // The text is stored as given, without checking that it is valid JSON.
            m.JSonMessage = data;
            m.Label = messageLabel;

            ManagerContext.Enqueue(m);
        }

		public void Enqueue(string queuename, string data, string messageLabel)
		{
			var m = new OutgoingMessage();

			m.JSonMessage = data;
			m.Label = messageLabel;
			
			ManagerContext.Enqueue(m);
		}

		public void Enqueue<T>(string queuename, T data, string messageLabel)
		{
            OutgoingMessage m = new OutgoingMessage();

			// SerializeObject uses default settings here, so a null data value becomes the text
			// "null".
			m.JSonMessage = JsonConvert.SerializeObject(data);
			m.Label = messageLabel;

			ManagerContext.Enqueue(m);  // Puts the message to queue
		}

        public void Enqueue<T>(string queuename, T data, string messageLabel, string userDefinedValue)
        {
            OutgoingMessage m = new OutgoingMessage();

			m.JSonMessage = JsonConvert.SerializeObject(data);
            m.Label = messageLabel;

			ManagerContext.Enqueue(m);
        }

        public void Initialize(IScriptingManagerHost host)
        {
            _host = host;               // Initialize Host Reference
        }
        public void Trace(bool enable, string targetFolder)
        {
            _enable = enable;
            _targetFolder = targetFolder;
        }
    }
}

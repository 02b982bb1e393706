/*
 * Carries one application log entry: source application, category, severity, time, remote IP and
 * host, message text and user, keyed by Id.
 */
using System;


namespace MessageManagerDataSource.Common.Domain
{
    /// <summary>
    /// Needed for binary serialization of this type.
    /// </summary>
    [Serializable]
    public class ApplicationLog
    {
       
        public long Id { get; set; }
        public string Application { get; set; }
        public string Category { get; set; }

        public string Severity { get; set; }

        public DateTime CreateTime { get; set; }

        public string RemoteIP { get; set; }
        public string RemoteHost { get; set; }

        public string MessageText { get; set; }

        public string UserName { get; set; }
    }
}

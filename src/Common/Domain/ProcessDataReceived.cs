/*
 * Record of one received process data message for a coil, with flags for file and ADT processing
 * and a nullable processed time.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class ProcessDataReceived 
    {
        public long Id { get; set; }
        public long CoilId { get; set; }
        public DateTime ReceiveTimestamp { get; set; }
        public string ProcessDataType { get; set; }
        public bool FileProcessed { get; set; }
        public bool ADTProcessed { get; set; }
        public string MessageData { get; set; }
        public DateTime? ProcessedTimestamp { get; set; }
    }
}

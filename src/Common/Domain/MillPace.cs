/*
 * Holds one event record: Id, CoilId, BatchId, Event text, Timestamp, ContextValue text and a long
 * DataType, with no behaviour.
 */
namespace MessageManagerDataSource.Common.Domain {
    using System;

    public class MillPace {

        public long Id { get; set; }

        public long CoilId { get; set; }

        public string BatchId { get; set; }

        public string Event { get; set; }

        public System.DateTime Timestamp { get; set; }

        public string ContextValue { get; set; }

        public long DataType { get; set; }
    }
}

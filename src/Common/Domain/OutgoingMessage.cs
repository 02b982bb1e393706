/*
 * A serializable message carrying JSON text or raw bytes, with a label and a delivery flag; each
 * constructed instance takes its Id from a shared interlocked counter.
 */
namespace MessageManagerDataSource.Common.Domain {

    using System;
    using System.Threading;

    [Serializable]
    public class OutgoingMessage {

        /// <summary>
        /// The counter starts one below Int32.MaxValue, so the first Id is 2147483647. The next
        /// increment wraps to Int32.MinValue, which the uint cast turns into 2147483648. Ids keep
        /// rising to 4294967295 and then return to 0.
        /// </summary>
        private static int count = Int32.MaxValue - 1;

        public static uint IncrementCount() {
            int val = Interlocked.Increment(ref count);
            return (uint)val;
        }

        public OutgoingMessage() {
            Id = IncrementCount();
        }

        public long Id { get; set; }

        public bool EnsureDelivery { get; set; }

        public string Label { get; set; }

        public string JSonMessage { get; set; }

        public byte[] RawMessage { get; set; }
    }
}

/*
 * Tracks traffic statistics for one connection: a fixed connect time, the times of the latest read
 * and write, and running totals of read and write counts and bytes. Callers update it through
 * Increment. The time-based properties compute their values from the current clock each time they
 * are read.
 */
using System;

namespace MessageManagerDataSource
{
    public class ClientCounter
    {
        #region private variables

        private readonly DateTime connnectTime = DateTime.Now;
        private DateTime lastRead = DateTime.Now;
        private DateTime lastWrite = DateTime.Now;

        #endregion

        #region properties

        public long MinutesConnected
        {
            // Convert.ToInt64 rounds the fractional minutes to the nearest whole number, so 90
            // seconds connected reports 2 rather than 1.
            get { return Convert.ToInt64((DateTime.Now - connnectTime).TotalMinutes); }
            set { }
        }
        public string LastRead
        {
            get { return lastRead.ToShortDateString() + " " + lastRead.ToLongTimeString(); }
            set { }
        }

        public string LastWrite
        {
            get { return lastWrite.ToShortDateString() + " " + lastWrite.ToLongTimeString(); }
            set { }
        }

        public long ReadCount { get; set; }
        public long WriteCount { get; set; }
        public long ReadBytes { get; set; }
        public long WriteBytes { get; set; }

        public string Host { get; set; }
        public int Port { get; set; }

        #endregion

        /// <summary>
        /// Only the two count kinds update a timestamp, so byte totals change without moving
        /// lastRead or lastWrite. A CounterTypeEnum value outside the four cases is ignored.
        /// </summary>
        public void Increment(CounterTypeEnum e, long count)
        {
            switch (e)
            {
                case CounterTypeEnum.ReadCount:
                    lastRead = DateTime.Now;
                    ReadCount += count;
                    break;
                case CounterTypeEnum.WriteCount:
                    lastWrite = DateTime.Now;
                    WriteCount += count;
                    break;
                case CounterTypeEnum.ReadBytes:
                    ReadBytes += count;
                    break;
                case CounterTypeEnum.WriteBytes:
                    WriteBytes += count;
                    break;
            }
        }
    }
}

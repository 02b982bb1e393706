/*
 * Records one downtime event: reason and class codes, machine and subsystem codes and names,
 * operator and comment, a force-schedule flag, and its start, end and receive times.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class DowntimeMessage
    {
        public long Id { get; set; }
        public DateTime ReceiveTimeStamp { get; set; }
        public string ReasonCode { get; set; }
        public string DowntimeClassCode { get; set; }
        /// <summary>
        /// Nullable, so an event can be stored before it has an end time.
        /// </summary>
        public DateTime? EndTime { get; set; }
        public string ForceScheduleFlag { get; set; }
        public string MachineCode { get; set; }
        public string MachineName { get; set; }
        public string MachineOperator { get; set; }
        public string OperatorComment { get; set; }
        public DateTime StartTime { get; set; }
        public string SubsystemCode { get; set; }
        public string SubsystemName { get; set; }
    }
}

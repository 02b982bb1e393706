/*
 * Pairs a probe reading with a plate reading at one timestamp, both as integers.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class CalProbe
    {
        public DateTime Timestamp { get; set; } 
        public int ProbeTemp { get; set; }
        public int PlateTemp { get; set; }

    }
}

/*
 * Stores one set of auto-hold limits tagged with an alloy code and a quality code: min/max pairs
 * for crown, wedge and side temperature, a maximum gauge deviation, and the whole-number
 * coolOnLine and tblNo values.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class AutoHoldData
    {

        public long Id { get; set; }
        public DateTime CreateDate { get; set; }
        public double sideTempMax { get; set; }
        public long coolOnLine { get; set; }
        public string qualityCode { get; set; }
        public double crownMin { get; set; }
        public double sideTempMin { get; set; }
        public long tblNo { get; set; }
        public double wedgeMax { get; set; }
        public double gaugDevMax { get; set; }
        public double wedgeMin { get; set; }
        public double crownMax { get; set; }
        public string alloyCode { get; set; }
    }
}

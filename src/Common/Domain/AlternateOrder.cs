/*
 * Holds one alternate order's number, gauge, trim width and two quality fields as a plain settable
 * record with no behavior.
 */
using BitFactory.Logging;
using MessageManagerDataSource.Common.Domain;

namespace MessageManagerDataSource.Common.Domain
{
    public class AlternateOrder
    {
        public string OrderNumber { get; set; }
        public decimal Gauge { get; set; }
        public decimal TrimWidth { get; set; }
        public string AlloyQC { get; set; }
        public string QualityCode { get; set; }

    }
}

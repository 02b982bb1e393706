/*
 * Holds one CSI header row: a Decimal key plus the customer, alloy and quality code it covers.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class CsiHeader
    {
        public Decimal Csih_Id_Pk { get; set; }
        public string CsiCustomerId { get; set; }
        public string CsiAlloy { get; set; }
        public string CsiQualityCode { get; set; }
    }
}

/*
 * Records one coil row: keys, create and update times, source ingot id and its length, width and
 * thickness, alloy, quality code, material id and the OriginalPDI text.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class Coil
    {
       public long Id { get; set; }
       public string BatchId { get; set; }
       public DateTime CreateDate { get; set; }
       public DateTime UpdateDate { get; set; }
       public string IngotId { get; set; }
       public string Alloy { get; set; }
       public string QualityCode { get; set; }
       public Double IngLength { get; set; }
       public Double IngWidth { get; set; }
       public Double IngThickness { get; set; }
       public string OriginalPDI { get; set; }
       public string MaterialId { get; set; }
       
       
    }
}

/*
 * Defines one clad layer by its alloy, as-scalped clad value and decimal layer sequence.
 */

namespace MessageManagerDataSource.Common.Domain
{
    public class CladLayerDefinition
    {
        public string Alloy { get; set; }
        public decimal AsScalpedClad { get; set; }
        public decimal LayerSequence { get; set; }
    }
}

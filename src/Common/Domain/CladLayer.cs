/*
 * Describes a three-layer clad package of top, core and bottom layers, each an alloy name paired
 * with a float thickness value.
 */
namespace MessageManagerDataSource.Common.Domain
{
    public class CladLayer
    {
        public string packageTopAlloy { get; set; }
        public float packageTopPctThickness { get; set; }
        public string packageCoreAlloy { get; set; }
        public float packageCorePctThickness { get; set; }
        public string packageBtmAlloy { get; set; }
        public float packageBtmPctThickness { get; set; }

    }
}

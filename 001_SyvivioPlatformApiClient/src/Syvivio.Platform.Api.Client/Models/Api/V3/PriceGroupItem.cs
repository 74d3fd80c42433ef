/*
 * One price entry in a price group: product, unit, volume discount, a PricingMethod serialized by
 * name, a decimal Amount and a nullable UnitPrice.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class PriceGroupItem
    {
        public LiteProduct Product { get; set; }

        public LiteUnit Unit { get; set; }

        public LiteVolumeDiscount VolumeDiscount { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public PricingMethod PricingMethod { get; set; }

        public decimal Amount { get; set; }

        public decimal? UnitPrice { get; set; }
    }
}

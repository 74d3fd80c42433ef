/*
 * A user-entered discount on an order item: Value, its DiscountType serialized by name, and a
 * Total.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemUserDefinedDiscount
    {
        public decimal Value { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public DiscountType Type { get; set; }

        public decimal Total { get; set; }
    }
}

/*
 * Volume discount entries on an order item. Each entry has an id, a name, a Total and one tier
 * that carries the discount's Value and by-name DiscountType.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemVolumeDiscount
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public OrderItemVolumeDiscountTier Discount { get; set; }

        public decimal Total { get; set; }
    }

    /// <summary>
    /// A quantity band from FromQuantity to ToQuantity; the bounds are decimals, so fractional
    /// quantities fit.
    /// </summary>
    public class OrderItemVolumeDiscountTier
    {
        public decimal FromQuantity { get; set; }

        public decimal ToQuantity { get; set; }

        public decimal Value { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public DiscountType Type { get; set; }
    }
}

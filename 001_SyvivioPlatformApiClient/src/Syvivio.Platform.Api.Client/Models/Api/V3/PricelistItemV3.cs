/*
 * A pricelist entry that ties product, price group, unit and volume discount to an Amount and a
 * nullable UnitPrice. Here PricingMethod is nullable and has no StringEnumConverter, unlike in
 * PriceGroupItem.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class PricelistItemV3
    {
        public int Id { get; set; }

        public LiteProduct Product { get; set; }

        public LitePriceGroup PriceGroup { get; set; }

        public LiteUnit Unit { get; set; }

        public LiteVolumeDiscount VolumeDiscount { get; set; }

        public PricingMethod? PricingMethod { get; set; }

        public decimal Amount { get; set; }

        public decimal? UnitPrice { get; set; }
    }
}

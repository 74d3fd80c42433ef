/*
 * The pricelist choice for OrderItemCreate; both fields are nullable, so either may be omitted.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemPricelistSave
    {
        public int? Id { get; set; }

        public bool? AutoApply { get; set; }
    }
}

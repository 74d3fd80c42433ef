/*
 * One price list entry for a Product in a Unit; amount, price, rounding decimals and status are
 * nullable and stay null when not given.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class PriceListItem
    {
        public int id { get; set; }
        public Product product { get; set; }
        public string pricingMethod { get; set; }
        public string roundingPolicy { get; set; }
        public int? roundingDecimals { get; set; }
        public decimal? amount { get; set; }
        public decimal? price { get; set; }
        public Unit unit { get; set; }
        public int? status { get; set; }
    }
}

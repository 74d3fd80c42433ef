/*
 * Sell and purchase prices as decimals, with a free-text Details string.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductPriceSimple
    {
        public decimal SellPrice { get; set; }

        public decimal PurchasePrice { get; set; }

        public string Details { get; set; }
    }
}

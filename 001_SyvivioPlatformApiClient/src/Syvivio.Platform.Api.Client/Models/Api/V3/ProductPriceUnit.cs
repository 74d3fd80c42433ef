/*
 * A priced unit of a product, keyed by Guid, with decimal sell and purchase prices.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductPriceUnit
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public decimal SellPrice { get; set; }

        public decimal PurchasePrice { get; set; }
    }
}

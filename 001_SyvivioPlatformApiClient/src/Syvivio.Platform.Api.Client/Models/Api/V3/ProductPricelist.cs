/*
 * Price list with an integer id, a name, the currency held as plain text, and a list of its units.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductPricelist
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Currency { get; set; }

        public IList<ProductPricelistUnit> Units { get; set; }
    }
}

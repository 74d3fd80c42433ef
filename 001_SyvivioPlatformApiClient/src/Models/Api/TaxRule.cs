/*
 * Tax rule with an optional rate, a V3 Tax, and the regions and product types it covers.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class TaxRule
    {
        public int id { get; set; }
        public decimal? rate { get; set; }
        public Tax tax { get; set; }
        public List<Region> regions { get; set; }
        public List<ProductType3> productTypes { get; set; }
    }
}

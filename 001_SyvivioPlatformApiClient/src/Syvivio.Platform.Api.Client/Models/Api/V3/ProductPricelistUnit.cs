/*
 * The price of a product in one unit: id, name, a PriceType serialized by name, an Amount and a
 * non-nullable UnitPrice.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductPricelistUnit
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public PriceType PriceType { get; set; }

        public decimal Amount { get; set; }

        public decimal UnitPrice { get; set; }
    }
}

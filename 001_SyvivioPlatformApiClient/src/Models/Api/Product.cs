/*
 * Product reference as Guid id, code and name, used by PriceListItem.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Product
    {
        public Guid id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
    }
}

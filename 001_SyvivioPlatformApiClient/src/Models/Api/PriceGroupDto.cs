/*
 * Price group as Guid id and name, nested in ProductFull.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class PriceGroupDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

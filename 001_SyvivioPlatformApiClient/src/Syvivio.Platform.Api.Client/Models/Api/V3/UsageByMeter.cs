/*
 * Usage for one meter, with meter id, name, category and unit as text and a decimal quantity and
 * total.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UsageByMeter
    {
        public string MeterId { get; set; }

        public string MeterName { get; set; }

        public string MeterCategory { get; set; }

        public string Unit { get; set; }

        public decimal Quantity { get; set; }

        public decimal Total { get; set; }
    }
}

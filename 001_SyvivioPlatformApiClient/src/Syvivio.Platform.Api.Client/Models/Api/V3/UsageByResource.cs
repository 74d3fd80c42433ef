/*
 * Usage for one resource, named by id, name and group, with a decimal quantity and total.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UsageByResource
    {
        public string ResourceId { get; set; }

        public string ResourceName { get; set; }

        public string ResourceGroup { get; set; }

        public decimal Quantity { get; set; }

        public decimal Total { get; set; }
    }
}

/*
 * Sync result for one product type: status, comments and the external id it maps to.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ProductTypeSynchronizationInfoDto
    {
        public SynchronizationStatus Status { get; set; }
        public string Comments { get; set; }
        public string ExternalId { get; set; }
        public ProductTypeSyncDto ProductType { get; set; }
    }
}

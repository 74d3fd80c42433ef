/*
 * Pairs an external id with the name of the system it belongs to.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ExternalIdUpdate
    {
        public string systemName { get; set; }
        public string externalId { get; set; }
    }
}

/*
 * Wraps a single external id string as its own model.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class AddonExternalId
    {
        public string externalId { get; set; }
    }
}

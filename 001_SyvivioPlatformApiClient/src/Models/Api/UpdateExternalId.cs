/*
 * Carries only an external id, unlike ExternalIdUpdate, which also names the system.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class UpdateExternalId
    {
        public string externalId { get; set; }
    }
}

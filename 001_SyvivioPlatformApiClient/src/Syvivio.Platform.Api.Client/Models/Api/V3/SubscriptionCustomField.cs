/*
 * A custom field template extended with a ShowInStorefront flag.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class SubscriptionCustomField : CustomFieldTemplate
    {
        public bool ShowInStorefront { get; set; }
    }
}

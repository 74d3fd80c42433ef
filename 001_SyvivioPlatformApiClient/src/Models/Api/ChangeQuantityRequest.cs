/*
 * SubscriptionActionRequest plus the new quantity, used for both subscriptions and addons.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ChangeQuantityRequest : SubscriptionActionRequest
    {
        public int quantity { get; set; }
    }
}

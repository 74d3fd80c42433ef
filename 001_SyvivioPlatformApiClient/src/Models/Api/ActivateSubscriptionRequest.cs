/*
 * The activation body, which adds nothing to SubscriptionActionRequest and is sent by
 * ActivateSubscription.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ActivateSubscriptionRequest : SubscriptionActionRequest { }
}

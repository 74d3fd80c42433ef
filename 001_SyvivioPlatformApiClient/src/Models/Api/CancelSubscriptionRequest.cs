/*
 * The cancellation body; it is the same as SubscriptionActionRequest and is sent by
 * CancelSubscription.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class CancelSubscriptionRequest : SubscriptionActionRequest { }
}

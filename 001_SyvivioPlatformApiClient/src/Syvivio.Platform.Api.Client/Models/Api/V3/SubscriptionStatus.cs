/*
 * Subscription states: the same first four as SubscriptionAddonStatus, plus Expired as 4.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum SubscriptionStatus
    {
        Pending,
        Active,
        Suspended,
        Cancelled,
        Expired
    }
}

/*
 * States of a subscription addon, numbered 0 (Pending) to 3 (Cancelled).
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum SubscriptionAddonStatus
    {
        Pending,
        Active,
        Suspended,
        Cancelled
    }
}

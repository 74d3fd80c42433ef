/*
 * Kind of an order line: subscription, addon or asset, numbered 0 to 2.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum OrderItemType
    {
        Subscription,
        Addon,
        Asset
    }
}

/*
 * States of an order, numbered 0 (Draft) to 5 (Failed) in order.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum OrderStatusType
    {
        Draft,
        Pending,
        InProgress,
        Completed,
        Cancelled,
        Failed
    }
}

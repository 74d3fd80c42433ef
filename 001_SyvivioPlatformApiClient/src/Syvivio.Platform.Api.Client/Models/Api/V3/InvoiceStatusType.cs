/*
 * Two enums with the same four invoice states, numbered 0 to 3 alike.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum InvoiceStatusType
    {
        Draft,
        Issued,
        Paid,
        Cancelled
    }

    public enum InvoiceStatus3
    {
        Draft,
        Issued,
        Paid,
        Cancelled
    }
}

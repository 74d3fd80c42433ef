/*
 * Two enums with the same three invoice kinds, numbered 0 to 2 alike.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum InvoiceTypeType
    {
        Invoice,
        CreditNote,
        DebitNote
    }

    public enum InvoiceType3
    {
        Invoice,
        CreditNote,
        DebitNote
    }
}

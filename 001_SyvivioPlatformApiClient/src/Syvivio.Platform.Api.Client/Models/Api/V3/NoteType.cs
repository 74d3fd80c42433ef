/*
 * When a note shows; numbering starts at 1, so DisplayOnDueInvoices is 2.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum NoteType
    {
        AlwaysDisplays = 1,
        DisplayOnDueInvoices
    }
}

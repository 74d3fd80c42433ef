/*
 * Lead source model that adds nothing to LiteLeadSource, which it extends.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class LeadSource : LiteLeadSource { }
}

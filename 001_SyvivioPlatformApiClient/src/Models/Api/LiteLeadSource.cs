/*
 * Lead source reduced to its numeric id and name.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class LiteLeadSource
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

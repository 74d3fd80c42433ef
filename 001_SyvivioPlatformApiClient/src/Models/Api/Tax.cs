/*
 * The V2 tax record, with a numeric id and a name, as returned in GetTaxes pages.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Tax
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}

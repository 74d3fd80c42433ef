/*
 * The V2 country record, with lowercase id, name and code properties.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Country
    {
        public int id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
    }
}

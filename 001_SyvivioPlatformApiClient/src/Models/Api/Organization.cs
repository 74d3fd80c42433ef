/*
 * Organization with a string id, not a number or Guid, and a name.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Organization
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}

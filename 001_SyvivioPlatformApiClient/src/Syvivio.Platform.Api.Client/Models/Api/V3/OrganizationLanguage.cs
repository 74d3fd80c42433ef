/*
 * A language of an organization, with an integer id, a name and a code.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrganizationLanguage
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }
}

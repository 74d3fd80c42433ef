/*
 * A minimal account shape that holds only a numeric id, a code and a name.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class AccountSimpleDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}

/*
 * A minimal contact shape: a numeric id with first and last name.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ContactSimpleDto
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}

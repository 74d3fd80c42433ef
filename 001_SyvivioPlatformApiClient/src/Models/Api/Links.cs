/*
 * Holds Link values for the first, previous, next and last pages.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Links
    {
        public Link first { get; set; }
        public Link previous { get; set; }
        public Link next { get; set; }
        public Link last { get; set; }
    }
}

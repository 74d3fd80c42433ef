/*
 * Paging counters: the current page, the page size, the total item count and the total number of
 * pages.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Paging3
    {
        public int page { get; set; }
        public int size { get; set; }
        public int totalCount { get; set; }
        public int totalPages { get; set; }
    }
}

/*
 * Paging numbers for PaginatedData; page feeds its pageNumber and pageCount its pageCount.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Paging
    {
        public int page { get; set; }
        public int size { get; set; }
        public int offset { get; set; }
        public int totalCount { get; set; }
        public int pageCount { get; set; }
    }
}

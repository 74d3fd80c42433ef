/*
 * One page of results with its paging numbers and links, exposed through IPaginatedData as page
 * number and page count.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class PaginatedData<T> : IPaginatedData<T>
    {
        public IReadOnlyCollection<T> data { get; set; }
        public Paging paging { get; set; }
        public Links links { get; set; }

        /// <summary>
        /// Both getters read paging, so they throw NullReferenceException while paging is null.
        /// </summary>
        public int pageNumber => paging.page;
        public int pageCount => paging.pageCount;

        /// <summary>
        /// Builds a new instance on each access, with page 1 and zero counts, so changing one copy
        /// never affects another.
        /// </summary>
        internal static PaginatedData<T> Empty => new PaginatedData<T>
        {
            data = new List<T>(),
            paging = new Paging
            {
                page = 1,
                pageCount = 0,
                size = 0,
                totalCount = 0,
                offset = 0
            },
            links = new Links()
        };
    }
}

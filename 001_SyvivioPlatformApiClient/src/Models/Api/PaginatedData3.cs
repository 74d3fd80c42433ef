/*
 * Same page shape using Paging3 and Links3; pageCount reads totalPages, and both getters need
 * paging to be non-null.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class PaginatedData3<T> : IPaginatedData<T>
    {
        public IReadOnlyCollection<T> data { get; set; }
        public Paging3 paging { get; set; }
        public Links3 links { get; set; }

        public int pageNumber => paging.page;
        public int pageCount => paging.totalPages;
    }
}

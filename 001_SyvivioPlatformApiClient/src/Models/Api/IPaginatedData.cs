/*
 * A read-only view of one results page: its items, its page number and the total page count;
 * GetPage returns both API versions through it.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public interface IPaginatedData<T>
    {
        IReadOnlyCollection<T> data { get; }
        int pageNumber { get; }
        int pageCount { get; }
    }
}

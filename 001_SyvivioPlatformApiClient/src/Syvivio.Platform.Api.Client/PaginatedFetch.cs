/*
 * Streams a remote list page by page. Each step asks the wrapped Fetch for one page using "page"
 * and "size" query values, yields that page's items and goes on until the server reports the last
 * page. Include and WhereRemote each wrap the refined Fetch in a new instance that keeps the page
 * size.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using Syvivio.Platform.Api.Client.Models.Api;

namespace Syvivio.Platform.Api.Client
{
    public class PaginatedFetch<T> : IPaginatedFetch<T>
    {
        private readonly Fetch<T> _fetch;
        private readonly int _pageSize;

        public PaginatedFetch(Fetch<T> fetch, int pageSize = 100)
        {
            _fetch = fetch;
            _pageSize = pageSize;
        }

        public async IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            IPaginatedData<T> page;
            // Page numbers start at 1.
            var pageNumber = 1;
            do
            {
                var query = new Dictionary<string, string> { { "page", pageNumber.ToString() }, { "size", _pageSize.ToString() } };
                // Version 3 responses are read as PaginatedData3 and any other version as
                // PaginatedData; both expose data, pageNumber and pageCount through
                // IPaginatedData.
                page = _fetch.Version == 3
                    ? await _fetch.MakeRequest<PaginatedData3<T>>(query, cancellationToken)
                    : await _fetch.MakeRequest<PaginatedData<T>>(query, cancellationToken);
                foreach (var item in page?.data ?? new List<T>())
                    yield return item;
                // A null page yields nothing and ends the loop. Otherwise the loop runs while the
                // server's pageNumber is below pageCount: with size 2 and 5 items, pages 1 to 3
                // are read and the loop stops when 3 is not below 3.
                pageNumber++;
            } while (page != null && page.pageNumber < page.pageCount);
        }

        public IPaginatedFetch<T> Include<TX>(Expression<Func<T, TX>> expression)
        {
            return new PaginatedFetch<T>((Fetch<T>)_fetch.Include(expression), _pageSize);
        }

        public IPaginatedFetch<T> WhereRemote(Expression<Func<T, bool>> expression)
        {
            return new PaginatedFetch<T>((Fetch<T>)_fetch.WhereRemote(expression), _pageSize);
        }
    }
}

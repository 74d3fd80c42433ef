/*
 * Wraps a Fetch to read one object. Include returns a new wrapper around the Fetch's own Include
 * result, and SingleAsync asks the Fetch for a single response.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Syvivio.Platform.Api.Client
{
    public class SingleFetch<T> : ISingleFetch<T>
    {
        private readonly Fetch<T> _fetch;

        public SingleFetch(Fetch<T> fetch)
        {
            _fetch = fetch;
        }

        public ISingleFetch<T> Include<TX>(Expression<Func<T, TX>> expression)
        {
            return new SingleFetch<T>((Fetch<T>)_fetch.Include(expression));
        }

        public Task<T> SingleAsync()
        {
            return _fetch.MakeRequest<T>();
        }
    }
}

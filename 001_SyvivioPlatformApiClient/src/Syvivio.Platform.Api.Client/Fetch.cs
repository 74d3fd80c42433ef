/*
 * Describes a remote collection query as an immutable value: a URL, an API version, an optional
 * filter expression and a list of related items to include. Include and WhereRemote never change
 * the instance; each returns a new Fetch carrying the extended include list or the filter combined
 * with AND. Enumerating the object sends one GET request built by MakeRequest, deserializes the
 * body as a list and yields its items. The HttpClient is shared by every derived instance and is
 * not disposed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Expressions;
using Syvivio.Platform.Api.Client.Extensions;
using Syvivio.Platform.Api.Client.Models;

namespace Syvivio.Platform.Api.Client
{
    public class Fetch<T> : IFetch<T>
    {
        private readonly int _version;
        private readonly string _url;
        private readonly HttpClient _httpClient;
        private readonly IReadOnlyCollection<string> _include;
        private readonly Expression<Func<T, bool>> _filter;
        private readonly IReadOnlyDictionary<string, string> _toReplace;

        public Fetch(
            int version,
            string url,
            HttpClient httpClient,
            IReadOnlyCollection<string> include = null,
            Expression<Func<T, bool>> filter = null,
            IReadOnlyDictionary<string, string> toReplace = null
        )
        {
            _toReplace = toReplace;
            _version = version;
            _url = url;
            _httpClient = httpClient;
            _include = include;
            _filter = filter;
        }

        internal int Version => _version;

        /// <summary>
        /// Builds the query string from the caller's pairs plus the generated filter and include
        /// list. Values are URI-escaped but keys are not. For example, with _url "orders?top=5", no
        /// filter and include ["lines","notes"], the request goes to
        /// "orders?top=5&amp;include=lines%2Cnotes". With no query pairs at all, the URL only gains
        /// a trailing "?".
        /// </summary>
        internal async Task<TResult> MakeRequest<TResult>(IReadOnlyDictionary<string, string> query = null, CancellationToken cancellationToken = default)
        {
            var filter = _filter != null
                ? Expressions.FilterString.Generate(_filter, true, _toReplace)
                : default;

            // Copies the caller's dictionary so it is not modified, and lets "$filter" and
            // "include" overwrite any same keys passed in.
            var queryString = new Dictionary<string, string>(query ?? new Dictionary<string, string>());
            if(filter != null)
                queryString["$filter"] = filter;
            if(_include?.Any() == true)
                queryString["include"] = string.Join(",", _include);

            using var request = new HttpRequestMessage(HttpMethod.Get, _url + (_url.Contains('?') ? "&" : "?") + string.Join("&", queryString.Select(a => a.Key + "=" + Uri.EscapeDataString(a.Value))));
            // Only version 3 sends the version header; any other value sends none.
            if(_version == 3)
                request.Headers.Add("X-Api-Version", "3");
            using var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
            return await response.Content.ReadAsJsonAsync<TResult>().ConfigureAwait(false);
        }

        /// <summary>
        /// The whole response list is loaded before the first item is yielded; the token only
        /// cancels the HTTP send.
        /// </summary>
        public async IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            foreach (var item in await MakeRequest<List<T>>(cancellationToken: cancellationToken))
                yield return item;
        }

        /// <summary>
        /// The lambda body must be a plain member access such as x =&gt; x.Lines, and that member
        /// must carry an IncludeAttribute with a non-blank Name. The name is appended without
        /// checking for duplicates, so including the same member twice sends it twice.
        /// </summary>
        public IFetch<T> Include<TX>(Expression<Func<T, TX>> expression)
        {
            var memberExpression = expression?.Body as MemberExpression;
            if (memberExpression == null)
                throw new ArgumentException($"Expression must be a member expression.");

            var includeAttribute = memberExpression.Member.GetCustomAttributes(typeof(IncludeAttribute), false)
                .SingleOrDefault() as IncludeAttribute;
            var name = includeAttribute?.Name;
            if (name == null || string.IsNullOrWhiteSpace(name))
                throw new InvalidOperationException($"The property {memberExpression.Member.Name} does not support include.");

            return new Fetch<T>(_version, _url, _httpClient, (_include ?? Enumerable.Empty<string>()).Concat(new[] {name}).ToList(), _filter, _toReplace);
        }
        /// <summary>
        /// A second call ANDs the new condition with the existing filter instead of replacing it.
        /// </summary>
        public IFetch<T> WhereRemote(Expression<Func<T, bool>> expression)
        {
            return new Fetch<T>(_version, _url, _httpClient, _include, _filter == null ? expression : FilterString.AndAlso(_filter, expression), _toReplace);
        }
    }
}

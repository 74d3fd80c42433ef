using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Syvivio.Platform.Api.Client
{
    /// <summary>
    /// A remote list, read when it is enumerated
    /// </summary>
    public interface IFetch<T> : IAsyncEnumerable<T>
    {
        IFetch<T> Include<TX>(Expression<Func<T, TX>> expression);
        IFetch<T> WhereRemote(Expression<Func<T, bool>> expression);
    }

    /// <summary>
    /// A remote list read page by page, every page when it is enumerated
    /// </summary>
    public interface IPaginatedFetch<T> : IAsyncEnumerable<T>
    {
        IPaginatedFetch<T> Include<TX>(Expression<Func<T, TX>> expression);
        IPaginatedFetch<T> WhereRemote(Expression<Func<T, bool>> expression);
    }

    /// <summary>
    /// A remote object, read by SingleAsync
    /// </summary>
    public interface ISingleFetch<T>
    {
        ISingleFetch<T> Include<TX>(Expression<Func<T, TX>> expression);
        Task<T> SingleAsync();
    }
}

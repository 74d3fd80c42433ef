/*
 * Creates IBssClient and IBssSystemClient instances; the provider itself is IDisposable.
 */
using System;

namespace Syvivio.Platform.Api.Client.Abstractions
{
    public interface IBssClientProvider : IDisposable
    {
        IBssClient CreateBssClient();
        IBssSystemClient CreateBssSystemClient();
    }
}

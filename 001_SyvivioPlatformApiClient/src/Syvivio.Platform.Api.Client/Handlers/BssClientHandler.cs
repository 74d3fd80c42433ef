/*
 * Base handler for the platform calls: it caps connections per server at the given number and logs
 * at debug level the method and URI before each request, then the status code after it. A null
 * logger turns logging off.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Syvivio.Platform.Api.Client.Handlers
{
    /// <summary>
    /// The handler of every call to the BSS platform: limits the connections and logs each call
    /// </summary>
    public class BssClientHandler : HttpClientHandler
    {
        protected readonly ILogger Logger;

        public BssClientHandler(ILogger logger, int maxConnectionsPerServer)
        {
            Logger = logger;
            MaxConnectionsPerServer = maxConnectionsPerServer;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Logger?.LogDebug("BSS request {Method} {Uri}", request.Method, request.RequestUri);
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            // A request that throws, for example on cancellation, gets no response line.
            Logger?.LogDebug("BSS response {StatusCode} for {Method} {Uri}", (int)response.StatusCode, request.Method, request.RequestUri);
            return response;
        }
    }
}

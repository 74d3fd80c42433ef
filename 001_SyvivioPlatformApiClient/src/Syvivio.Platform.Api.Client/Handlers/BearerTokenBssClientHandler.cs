/*
 * Sets one fixed bearer token on each request, then passes the request to the base handler, which
 * logs it and sends it.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Syvivio.Platform.Api.Client.Handlers
{
    /// <summary>
    /// Sends a fixed API token with every call
    /// </summary>
    public class BearerTokenBssClientHandler : BssClientHandler
    {
        private readonly string _token;

        public BearerTokenBssClientHandler(string token, ILogger logger, int maxConnectionsPerServer) : base(logger, maxConnectionsPerServer)
        {
            _token = token;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Overwrites any Authorization header the caller set, on every send.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _token);
            return base.SendAsync(request, cancellationToken);
        }
    }
}

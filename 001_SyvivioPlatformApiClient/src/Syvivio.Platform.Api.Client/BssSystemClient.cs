/*
 * Sends system-level platform calls through an HttpClient built over a BssClientHandler, with a
 * 15-minute timeout and JSON responses requested. Authentication comes from either a fixed
 * Authorization header or an OAuth2 handler, depending on the constructor used. Each operation
 * sends one request to a path relative to the base URI and throws on a non-success status. The
 * client owns the handler it is given and disposes it together with the HttpClient.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Extensions;
using Syvivio.Platform.Api.Client.Handlers;
using Syvivio.Platform.Api.Client.Models.Api.System;
using Microsoft.Extensions.Logging;

namespace Syvivio.Platform.Api.Client
{
    public sealed class BssSystemClient : Abstractions.IBssSystemClient
    {
        private readonly HttpClient _httpClient;
        private readonly BssClientHandler _handler;

        public BssSystemClient(
            string cloudPlatformToken,
            Uri cloudPlatformBaseUri,
            ILogger logger,
            int maxConnectionsPerServer = 1
        ) : this(new BssClientHandler(logger, maxConnectionsPerServer), cloudPlatformBaseUri)
        {
            // The base handler adds no credentials here, so the bearer token goes on the default
            // headers of the HttpClient that the chained constructor has just built.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", cloudPlatformToken);
        }
        
        public BssSystemClient(
            string client_id,
            string client_secret,
            string username,
            string password,
            Uri cloudPlatformBaseUri,
            ILogger logger,
            int maxConnectionsPerServer = 1
        ) : this(new OAuth2BssClientHandler(cloudPlatformBaseUri, client_id, client_secret, username, password, logger, maxConnectionsPerServer), cloudPlatformBaseUri)
        {
            // nothing to do here    
        }
        
        /// <summary>
        /// Relative paths such as "system/orders/{id}/..." resolve against cloudPlatformBaseUri, so
        /// how that URI ends decides the final request path.
        /// </summary>
        public BssSystemClient(BssClientHandler handler, Uri cloudPlatformBaseUri)
        {
            _handler = handler;
            _httpClient = new HttpClient(_handler)
            {
                BaseAddress = cloudPlatformBaseUri,
                Timeout = TimeSpan.FromMinutes(15)
            };
            // Clearing first leaves JSON as the only Accept entry.
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public void Dispose()
        {
            // The handler is disposed here as well, so a handler passed to this constructor cannot
            // be reused once this client is disposed.
            _httpClient.Dispose();
            _handler.Dispose();
        }
        
        /// <summary>
        /// Sends the DTO as a JSON PATCH body and reads a DateTime back. The return statement
        /// converts it implicitly to DateTimeOffset, whose offset depends on the parsed value's
        /// Kind.
        /// </summary>
        public async Task<DateTimeOffset> UpdateTrialSubscriptionEndDate(Guid subscriptionId, SubscriptionEndDatePatchDto subscriptionEndDatePatchDto)
        {
            using var content = JsonContent.From(subscriptionEndDatePatchDto);
            using var request = new HttpRequestMessage(new HttpMethod("PATCH"), $"system/subscriptions/{subscriptionId}/trial/enddate") { Content = content };
            using var response = await _httpClient.SendAsync(request);
            // Throws HttpRequestException for any non-2xx status, before the body is read.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsJsonAsync<DateTime>();
        }

        public async Task OrderExecuteSkipProvisioning(Guid orderId)
        {
            // POST with no body; only the success status matters.
            using var request = new HttpRequestMessage(HttpMethod.Post, $"system/orders/{orderId}/execute/skipprovisioning");
            using var response = await _httpClient.SendAsync(request);
            response.EnsureSuccessStatusCode();
        }
    }
}

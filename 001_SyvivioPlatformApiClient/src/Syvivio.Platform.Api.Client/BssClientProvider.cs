/*
 * Hands out two lazily created API clients that share one HTTP message handler. The public
 * constructors differ only in how that handler authenticates: a fixed bearer token or OAuth2 with
 * client and user credentials. Each client is built on its first request and the same instance is
 * returned afterwards. Disposing the provider disposes both clients and then the shared handler.
 */
using System;
using Syvivio.Platform.Api.Client.Abstractions;
using Syvivio.Platform.Api.Client.Handlers;
using Microsoft.Extensions.Logging;

namespace Syvivio.Platform.Api.Client
{
    public sealed class BssClientProvider : IBssClientProvider
    {
        /// <summary>
        /// Owned by this provider and passed to every client it creates, so all of them share its
        /// authentication and connection limit.
        /// </summary>
        private readonly BssClientHandler _handler;
        private readonly Uri _cloudPlatformBaseUri;
        
        private BssClient _bssClient;
        private BssSystemClient _bssSystemClient;

        public IBssClient CreateBssClient()
        {
            // Built on the first call only; later calls return the cached instance.
            return _bssClient ?? (_bssClient = new BssClient(_handler, _cloudPlatformBaseUri));
        }

        public IBssSystemClient CreateBssSystemClient()
        {
            return _bssSystemClient ?? (_bssSystemClient = new BssSystemClient(_handler, _cloudPlatformBaseUri));
        }

        /// <summary>
        /// Every request authenticates with the given token through the bearer-token handler.
        /// </summary>
        public BssClientProvider(
            string cloudPlatformToken,
            Uri cloudPlatformBaseUri,
            ILogger logger,
            int maxConnectionsPerServer = 1
        ) : this(new BearerTokenBssClientHandler(cloudPlatformToken, logger, maxConnectionsPerServer), cloudPlatformBaseUri)
        {
            // nothing to do here    
        }
        
        /// <summary>
        /// Credentials go to the OAuth2 handler, which also receives the platform base URI.
        /// </summary>
        public BssClientProvider(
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
        
        private BssClientProvider(BssClientHandler handler, Uri cloudPlatformBaseUri)
        {
            _handler = handler;
            _cloudPlatformBaseUri = cloudPlatformBaseUri;
        }

        public void Dispose()
        {
            // Clients are disposed before the handler they send through.
            _bssClient?.Dispose();
            _bssSystemClient?.Dispose();
            _handler.Dispose();
        }
    }
}

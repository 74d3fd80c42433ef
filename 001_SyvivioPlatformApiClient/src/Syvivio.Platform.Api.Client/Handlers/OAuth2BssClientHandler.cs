/*
 * Signs in by posting the password-grant credentials as a form to oauth/token, keeps the returned
 * token until its reported lifetime passes, and sets it as the bearer header of each request.
 * SendAsync awaits GetAccessToken before sending; a one-slot semaphore makes concurrent callers
 * wait for a single sign-in instead of each starting their own.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Extensions;
using Microsoft.Extensions.Logging;

namespace Syvivio.Platform.Api.Client.Handlers
{
    /// <summary>
    /// Signs in with the OAuth2 password grant and sends the token with every call; signs in again once it expires
    /// </summary>
    public class OAuth2BssClientHandler : BssClientHandler
    {
        private readonly Uri _tokenUri;
        private readonly Dictionary<string, string> _credentials;
        private readonly SemaphoreSlim _tokenLock = new SemaphoreSlim(1, 1);
        private string _accessToken;
        private DateTimeOffset _expiresAt;

        public OAuth2BssClientHandler(
            Uri cloudPlatformBaseUri,
            string client_id,
            string client_secret,
            string username,
            string password,
            ILogger logger,
            int maxConnectionsPerServer
        ) : base(logger, maxConnectionsPerServer)
        {
            // Resolved relative to the base: a base ending in api/ gives .../api/oauth/token, but
            // one ending in api without the slash has that segment replaced, giving
            // .../oauth/token.
            _tokenUri = new Uri(cloudPlatformBaseUri, "oauth/token");
            _credentials = new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "client_id", client_id },
                { "client_secret", client_secret },
                { "username", username },
                { "password", password }
            };
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await GetAccessToken(cancellationToken).ConfigureAwait(false));
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        private async Task<string> GetAccessToken(CancellationToken cancellationToken)
        {
            // Taken before the try, so a cancelled wait throws without releasing a slot it never
            // held.
            await _tokenLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                if (_accessToken == null || DateTimeOffset.UtcNow >= _expiresAt)
                {
                    using var request = new HttpRequestMessage(HttpMethod.Post, _tokenUri) { Content = new FormUrlEncodedContent(_credentials) };
                    // base.SendAsync skips this class's override, which would wait on the
                    // semaphore already held here; the base handler still logs the sign-in.
                    using var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    // A failed sign-in throws; the finally frees the lock and the next request
                    // tries again.
                    response.EnsureSuccessStatusCode();
                    var token = await response.Content.ReadAsJsonAsync<Dictionary<string, object>>().ConfigureAwait(false);
                    _accessToken = token["access_token"].ToString();
                    _expiresAt = DateTimeOffset.UtcNow.AddSeconds(Convert.ToDouble(token["expires_in"]));
                    Logger?.LogDebug("BSS sign-in for {Username}, token valid until {ExpiresAt}", _credentials["username"], _expiresAt);
                }
                return _accessToken;
            }
            finally
            {
                _tokenLock.Release();
            }
        }
    }
}

/*
 * Looks up a subscription by exact name and returns its Guid, or Guid.Empty when nothing matches,
 * blocking the caller on the async client call. Single quotes are doubled to keep the filter
 * literal intact, so "Team's plan" becomes name eq 'Team''s plan'.
 */
using Syvivio.Platform.Api.Client.Abstractions;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    internal class SubscriptionUtils
    {
        internal static Guid GetSubscriptionGuid(IBssClient bssClient, string subscriptionName)
        {
            Guid subscriptionGuid = Guid.Empty;
            var task = Task.Run(async () => {
                var subscription = await bssClient.GetSubscriptions(1, 1, null, "name eq '" + subscriptionName?.Replace("'", "''") + "'");
                if (subscription != null && subscription.data != null)
                {
                    foreach (var sub in subscription.data)
                    {
                        subscriptionGuid = sub.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return subscriptionGuid;
        }
    }
}

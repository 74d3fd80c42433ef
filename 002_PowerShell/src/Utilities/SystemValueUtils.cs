/*
 * Finds a country by exact name through the client's country list and returns its integer id, or 0
 * when none matches. The call runs on a pool thread while the caller waits, so a client failure
 * surfaces from Wait as an AggregateException.
 */
using Syvivio.Platform.Api.Client.Abstractions;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    internal class SystemValueUtils
    {
        internal static int GetCountryId(IBssClient bssClient, string countryName)
        {
            int countryId = 0;
            var task = Task.Run(async () => {
                var systemCountry = await bssClient.GetSystemValueCountries(1, 1, null, "name eq '" + countryName?.Replace("'", "''") + "'");
                if (systemCountry != null && systemCountry.data != null)
                {
                    foreach (var sc in systemCountry.data)
                    {
                        countryId = sc.Id;
                        break;
                    }
                }
            });
            task.Wait();
            
            return countryId;
        }
    }
}

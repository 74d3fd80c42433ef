/*
 * Turns display names into ids through the client. Each method asks one list endpoint for a record
 * whose name equals the given text, blocks until the call finishes, and returns the first record's
 * id, or 0 or Guid.Empty when nothing matches. Single quotes in the name are doubled so the name
 * stays inside the quoted filter literal.
 */
using Syvivio.Platform.Api.Client.Abstractions;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    internal class AccountUtils
    {
        /// <summary>
        /// For example, "O'Hare" becomes the filter name eq 'O''Hare'. A null name gives name eq
        /// ''.
        /// </summary>
        internal static int GetTaxAuthorityId(IBssClient bssClient, string taxAuthorityName)
        {
            int taxAuthorityId = 0;
            // Task.Run moves the async call to a pool thread and Wait blocks the caller. A failure
            // in the call surfaces from Wait as an AggregateException.
            var task = Task.Run(async () => {
                var taxAuthority = await bssClient.GetTaxAuthorities(1, 1, "name eq '" + taxAuthorityName?.Replace("'", "''") + "'");
                if (taxAuthority != null && taxAuthority.data != null)
                {
                    // The loop reads only the first element and then breaks, so later matches are
                    // ignored.
                    foreach (var ta in taxAuthority.data)
                    {
                        taxAuthorityId = ta.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return taxAuthorityId;
        }

        /// <summary>
        /// Same lookup against accounts. The null argument is passed before the filter.
        /// </summary>
        internal static int GetBillToAccountId(IBssClient bssClient, string accountName)
        {
            int accountId = 0;
            var task = Task.Run(async () => {
                var account = await bssClient.GetAccountsV3(1, 1, null, "name eq '" + accountName?.Replace("'", "''") + "'");
                if (account != null && account.data != null)
                {
                    foreach (var a in account.data)
                    {
                        accountId = a.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return accountId;
        }

        /// <summary>
        /// Payment method ids are Guids, so "not found" is Guid.Empty instead of 0.
        /// </summary>
        internal static Guid GetPaymentMethodId(IBssClient bssClient, string paymentMethodName)
        {
            Guid paymentMethodId = Guid.Empty;
            var task = Task.Run(async () => {
                var paymentMethod = await bssClient.GetPaymentMethodsV3(1, 1, "name eq '" + paymentMethodName?.Replace("'", "''") + "'");
                if (paymentMethod != null && paymentMethod.data != null)
                {
                    foreach (var pm in paymentMethod.data)
                    {
                        paymentMethodId = pm.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return paymentMethodId;
        }

        /// <summary>
        /// Returns 0 when no industry has exactly this name.
        /// </summary>
        internal static int GetIndustryId(IBssClient bssClient, string industryName)
        {
            int industryId = 0;
            var task = Task.Run(async () => {
                var industry = await bssClient.GetOrganizationIndustries(1, 1, "name eq '" + industryName?.Replace("'", "''") + "'");
                if (industry != null && industry.data != null)
                {
                    foreach (var i in industry.data)
                    {
                        industryId = i.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return industryId;
        }

        /// <summary>
        /// Returns 0 when no lead source has exactly this name.
        /// </summary>
        internal static int GetLeadSourceId(IBssClient bssClient, string leadSourceName)
        {
            int leadSourceId = 0;
            var task = Task.Run(async () => {
                var leadSource = await bssClient.GetOrganizationLeadSources(1, 1, "name eq '" + leadSourceName?.Replace("'", "''") + "'");
                if (leadSource != null && leadSource.data != null)
                {
                    foreach (var ls in leadSource.data)
                    {
                        leadSourceId = ls.Id;
                        break;
                    }
                }
            });
            task.Wait();

            return leadSourceId;
        }
    }
}

/*
 * A disposable client contract with two asynchronous calls keyed by Guid: one sends a
 * SubscriptionEndDatePatchDto and returns a DateTimeOffset, the other acts on an order.
 */
using System;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Models.Api.System;

namespace Syvivio.Platform.Api.Client.Abstractions
{
    public interface IBssSystemClient : IDisposable
    {
        Task<DateTimeOffset> UpdateTrialSubscriptionEndDate(Guid subscriptionId, SubscriptionEndDatePatchDto subscriptionEndDatePatchDto);
        Task OrderExecuteSkipProvisioning(Guid orderId);
    }
}

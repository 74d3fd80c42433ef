/*
 * One add-on on a subscription, as listed in Subscription.addons, with its product, quantity, unit
 * and active state.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class LeaseAddonBillingDto
    {
        public Guid SubscriptionId { get; set; }
        public Guid Id { get; set; }
        public string ExternalId { get; set; }
        public DateTimeOffset ActivationDate { get; set; }
        public int Quantity { get; set; }
        public string Unit { get; set; }
        public bool IsActive { get; set; }
        public string Comments { get; set; }
        public ProductSimpleDto Product { get; set; }
        /// <summary>
        /// Nullable, so null means no cancellation date is set.
        /// </summary>
        public DateTimeOffset? CancellationDate { get; set; }
    }
}

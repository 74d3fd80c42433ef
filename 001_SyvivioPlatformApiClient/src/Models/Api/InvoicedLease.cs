/*
 * Subscription fields in Pascal case with ids instead of nested objects; each id, date and count
 * is nullable so it can be left unset, while the bool flags always hold a value.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class InvoicedLease
    {
        public string Name { get; set; }
        /// <summary>
        /// Unlike CreateSubscriptionRequest, these dates default to null rather than
        /// DateTimeOffset.MinValue.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public DateTimeOffset? EffectiveDate { get; set; }
        public int? StageId { get; set; }
        public int? AccountId { get; set; }
        public int? BillingAccountId { get; set; }
        public int? Quantity { get; set; }
        public bool AutoRenew { get; set; }
        public Guid? ProductId { get; set; }
        public bool IsTrial { get; set; }
        public int? ContactId { get; set; }
        public int? ExpirationNotice { get; set; }
        public bool BillingOption { get; set; }
        public Guid? UnitId { get; set; }
        public int? PricelistId { get; set; }
        public bool IsUserPrice { get; set; }
        public string Usage { get; set; }
        /// <summary>
        /// Same set type as CreateSubscriptionRequest.variations, so entries are compared by
        /// reference unless the set is given its own comparer.
        /// </summary>
        public ISet<LeaseVariationDto> Variations { get; set; }
        public Guid? PromotionId { get; set; }
        public Guid? OrderId { get; set; }
        public DateTimeOffset? PriceProtectionEndDate { get; set; }
        public decimal? UnitPrice { get; set; }
        public int? BundleProductId { get; set; }
    }
}

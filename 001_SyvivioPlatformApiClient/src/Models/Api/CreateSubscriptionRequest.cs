/*
 * Request body for creating a subscription, with camel-case names and whole AccountDto objects for
 * both the account and the billing account.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class CreateSubscriptionRequest
    {
        public Guid id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// These three dates are not nullable, so any left unset holds DateTimeOffset.MinValue.
        /// </summary>
        public DateTimeOffset startDate { get; set; }
        public DateTimeOffset endDate { get; set; }
        public DateTimeOffset effectiveDate { get; set; }
        public LeaseStageDto stage { get; set; }
        public AccountDto account { get; set; }
        public AccountDto billingAccount { get; set; }
        public int quantity { get; set; }
        public bool autoRenew { get; set; }
        public Guid productId { get; set; }
        public bool isTrial { get; set; }
        public int contactId { get; set; }
        public int? expirationNotice { get; set; }
        /// <summary>
        /// A bool here, while Subscription reports billingOption as a string.
        /// </summary>
        public bool billingOption { get; set; }
        public string unit { get; set; }
        public Guid? unitId { get; set; }
        public bool dataMigration { get; set; }
        public int pricelistId { get; set; }
        public bool isUserPrice { get; set; }
        public int responsibleUserId { get; set; }
        public int sharingRuleId { get; set; }
        public string usage { get; set; }
        /// <summary>
        /// LeaseVariationDto defines no equality of its own, so a set using the default comparer
        /// keeps two instances with equal values as separate entries.
        /// </summary>
        public ISet<LeaseVariationDto> variations { get; set; }
        public Guid? promotionId { get; set; }
        public Guid? orderId { get; set; }
        public DateTimeOffset? priceProtectionEndDate { get; set; }
        public decimal? unitPrice { get; set; }
        public int? bundleProductId { get; set; }
    }
}

/*
 * Subscription as read back, with simple account, contact and product references, add-ons, custom
 * fields and bundle data; ProductSimpleDto is declared in the same file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Subscription
    {
        public Guid id { get; set; }
        public string externalId { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Non-nullable dates hold DateTimeOffset.MinValue when the JSON omits them.
        /// </summary>
        public DateTimeOffset startDate { get; set; }
        public DateTimeOffset endDate { get; set; }
        public DateTimeOffset activationDate { get; set; }
        public DateTimeOffset createdDate { get; set; }
        public string status { get; set; }
        public int quantity { get; set; }
        public string unit { get; set; }
        public bool isTrial { get; set; }
        /// <summary>
        /// A string here, while CreateSubscriptionRequest sends billingOption as a bool.
        /// </summary>
        public string billingOption { get; set; }
        public string description { get; set; }
        public bool isRenewAutomatically { get; set; }
        public AccountSimpleDto account { get; set; }
        public AccountSimpleDto billingAccount { get; set; }
        public ContactSimpleDto contact { get; set; }
        public ProductSimpleDto product { get; set; }
        public List<LeaseAddonBillingDto> addons { get; set; }
        public List<CustomFieldDto> customFields { get; set; }
        public bool isUnderPriceProtection { get; set; }
        /// <summary>
        /// Nullable, so null means no end date is set; isUnderPriceProtection is a separate flag.
        /// </summary>
        public DateTimeOffset? priceProtectionEndDate { get; set; }
        public bool isBundleSubscription { get; set; }
        public Guid? bundleSubscriptionId { get; set; }
        /// <summary>
        /// Read from the "BundleChildSubscriptions" JSON key; each entry has its own add-ons under
        /// "AddOns".
        /// </summary>
        [JsonProperty(PropertyName = "BundleChildSubscriptions")]
        public IEnumerable<BundleChildLeaseDto> BundleChildLeases { get; set; }
    }
}

namespace Syvivio.Platform.Api.Client.Models.Api
{
    /// <summary>
    /// Product reduced to Guid id, code and name, used by subscriptions and their add-ons.
    /// </summary>
    public class ProductSimpleDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}

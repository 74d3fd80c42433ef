using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class Asset
    {
        /// <summary>
        /// Guid identity, while the nested AssetAccount references use int ids.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// External ID
        /// </summary>
        public string ExternalId { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Status
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Provisioning status
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AssetSynchronizationStatus ProvisioningStatus { get; set; }
        /// <summary>
        /// Asset Amount
        /// </summary>
        public decimal AssetAmount { get; set; }
        /// <summary>
        /// Billing Currency
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// Invoice unit
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// Is Backordering
        /// </summary>
        public bool IsBackOrdering { get; set; }
        /// <summary>
        /// Purchase Date
        /// </summary>
        public DateTimeOffset PurchaseDate { get; set; }
        /// <summary>
        /// Order
        /// </summary>
        public LiteOrder Order { get; set; }
        /// <summary>
        /// Bill To Contact
        /// </summary>
        public LiteContact BillToContact { get; set; }
        /// <summary>
        /// Asset Customer
        /// </summary>
        public AssetAccount Customer { get; set; }
        /// <summary>
        /// Asset Billing To
        /// </summary>
        public AssetAccount BillingTo { get; set; }
        /// <summary>
        /// Asset Product
        /// </summary>
        public AssetProduct Product { get; set; }
        /// <summary>
        /// Creation Date
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// Last Update Date
        /// </summary>
        public DateTimeOffset UpdatedAt { get; set; }
        /// <summary>
        /// Custom Fields
        /// </summary>
        public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }

        /// <summary>
        /// Has no converter or summary; it stays null when the payload omits it, as CustomFields
        /// does.
        /// </summary>
        public IEnumerable<Characteristics> Characteristics { get; set; }
    }

    /// <summary>
    /// Used for both Customer and BillingTo; it is LiteAccount's Id and Name plus ExternalId.
    /// </summary>
    public class AssetAccount
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
    }
}

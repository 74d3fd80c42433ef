/*
 * A V3 subscription and the small reference types it nests. Subscription carries identity, status
 * and type, the account, bill-to account and contact, dates, flags, product, unit, quantity and
 * amount. Four heavier sections (pricing info, characteristics, custom fields and synchronization)
 * each carry an Include attribute naming a key. SubscriptionPricingInfo splits the price into unit
 * price, pricelist, volume discount, discount, promotion, free period and FinalUnitPrice. No enum
 * in this file carries a StringEnumConverter attribute.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
	public class Subscription
	{

		public Guid Id { get; set; }

		public string Name { get; set; }

		public SubscriptionStatus Status { get; set; }

		/// <summary>
		/// SubscriptionType is an object with an id and a name, not an enum.
		/// </summary>
		public SubscriptionType Type { get; set; }

		public string Currency { get; set; }

		public LiteOrder Order { get; set; }

		public LiteAccount Account { get; set; }

		/// <summary>
		/// The billing account is a separate field from Account, and BillToContact names a contact
		/// by int id and name.
		/// </summary>
		public LiteAccount BillingTo { get; set; }

		public LiteContact BillToContact { get; set; }

		public DateTimeOffset StartDate { get; set; }

		/// <summary>
		/// This is non-nullable, so when the JSON omits it the property keeps
		/// default(DateTimeOffset) rather than null.
		/// </summary>
		public DateTimeOffset EndDate { get; set; }

		public DateTimeOffset ActivationDate { get; set; }

		public bool AutomaticRenewal { get; set; }

		public bool IsUsageBased { get; set; }

		public bool IsBackordering { get; set; }

		public bool IsTrial { get; set; }

		public LiteProduct Product { get; set; }

		public LiteUnit Unit { get; set; }

		/// <summary>
		/// Quantity is a whole number here, while OrderItem and SubscriptionAddon use decimal
		/// quantities.
		/// </summary>
		public int Quantity { get; set; }

		public decimal SubscriptionAmount { get; set; }

		public DateTimeOffset CreatedAt { get; set; }

		public DateTimeOffset UpdatedAt { get; set; }

		/// <summary>
		/// The Include keys are pricingInfo, characteristics, customFields and synchronization; the
		/// last differs from its property name, SynchronizationInfo.
		/// </summary>
		[Include("pricingInfo")]
		public SubscriptionPricingInfo PricingInfo { get; set; }

		[Include("characteristics")]
		public IEnumerable<CharacteristicsGroup> Characteristics { get; set; }

		[Include("customFields")]
		public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }

		[Include("synchronization")]
		public SubscriptionSynchronizationInfo SynchronizationInfo { get; set; }
	}

    /// <summary>
    /// This is the sync state against a provisioning system; UpdatedAt is nullable, unlike the
    /// subscription's own timestamps.
    /// </summary>
    public class SubscriptionSynchronizationInfo
    {
        public LiteProvisioningSystem System { get; set; }

        public SynchronizationStatus Status { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public string Details { get; set; }

        public string ExternalId { get; set; }
    }

    public class LiteProvisioningSystem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// The constructor supplies an empty list, and without ObjectCreationHandling.Replace Json.NET
    /// adds incoming items into that existing list.
    /// </summary>
    public class CharacteristicsGroup
    {
        public CharacteristicsGroup()
        {
            Characteristics = new List<Characteristic>();
        }

        public string Name { get; set; }

        public IList<Characteristic> Characteristics { get; set; }
    }

    /// <summary>
    /// This is fuller than OrderItemCharacteristic: it adds IsCompulsory, ExternalId and
    /// ExternalValue next to the value, code and suffix.
    /// </summary>
    public class Characteristic
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public CharacteristicType Type { get; set; }

        public bool IsCompulsory { get; set; }

        public string ExternalId { get; set; }

        public string Value { get; set; }

        public string ValueCode { get; set; }

        public CharacteristicValueType ValueType { get; set; }

        public string ValueSuffix { get; set; }

        public string ExternalValue { get; set; }
    }

    public class SubscriptionType
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class LiteOrder
    {
        public Guid Id { get; set; }

        public string Code { get; set; }
    }

    public class LiteContact
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }

    /// <summary>
    /// A product reference shared by order items, subscriptions, add-ons and price entries.
    /// </summary>
    public class LiteProduct
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// UnitPrice keeps the raw value and its IsUserDefined flag, while FinalUnitPrice is a
    /// separately stored decimal. Nothing in this class computes one from the other.
    /// </summary>
    public class SubscriptionPricingInfo
    {
        public LiteUnit Unit { get; set; }

        public SubscriptionUnitPrice UnitPrice { get; set; }

        public LitePricelist Pricelist { get; set; }

        public LiteVolumeDiscount VolumeDiscount { get; set; }

        public SubscriptionDiscount Discount { get; set; }

        public SubscriptionPromotion Promotion { get; set; }

        public SubscriptionFreePeriod FreePeriod { get; set; }

        public decimal FinalUnitPrice { get; set; }

        public bool BillOnStart { get; set; }
    }

    public class SubscriptionUnitPrice
    {
        public decimal Value { get; set; }

        public bool IsUserDefined { get; set; }
    }

    public class LitePricelist
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class LiteVolumeDiscount
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The same shape as LiteDiscount, plus an IsUserDefined flag.
    /// </summary>
    public class SubscriptionDiscount
    {
        public decimal Value { get; set; }

        public DiscountType Type { get; set; }

        public bool IsUserDefined { get; set; }
    }

    public class SubscriptionPromotion
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public LiteDiscount Discount { get; set; }

        public DateTimeOffset EndDate { get; set; }
    }

    public class SubscriptionFreePeriod
    {
        public DateTimeOffset Start { get; set; }

        public DateTimeOffset End { get; set; }
    }

    /// <summary>
    /// A Value with a DiscountType, reused by OrderItemPricelist, OrderItemPromotion,
    /// OrderItemCreate and SubscriptionPromotion. Type has no converter attribute, so its wire form
    /// depends on the serializer settings.
    /// </summary>
    public class LiteDiscount
    {
        public decimal Value { get; set; }

        public DiscountType Type { get; set; }
    }
}

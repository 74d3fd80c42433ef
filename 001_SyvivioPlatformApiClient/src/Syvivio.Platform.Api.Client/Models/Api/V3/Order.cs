using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// The order
    /// </summary>
    public class Order
    {
        /// <summary>
        /// The identity of the order
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The name of the order
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Order code [required]
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The order status
        /// </summary>
        public OrderStatus Status { get; set; }

        /// <summary>
        /// The order type
        /// </summary>
        public OrderType Type { get; set; }

        /// <summary>
        /// The date that the order was created
        /// </summary>
        public DateTimeOffset OrderDate { get; set; }

        /// <summary>
        /// The date the order should be delivered on
        /// </summary>
        public DateTimeOffset? DeliveryDate { get; set; }

        /// <summary>
        /// The account who placed the order
        /// </summary>
        public LiteAccount Account { get; set; }

        /// <summary>
        /// The account to bill to
        /// </summary>
        public LiteAccount BillingTo { get; set; }

        /// <summary>
        /// The contact who placed the order
        /// </summary>
        public LiteContact Contact { get; set; }

        /// <summary>
        /// The order payment method
        /// </summary>
        public LitePaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// The order currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The Total charge for the order (before any tax, discounts, etc.) in order currency
        /// </summary>
        public decimal TotalOriginal { get; set; }

        /// <summary>
        /// Details of the discount, if any
        /// </summary>
        public LiteDiscount Discount { get; set; }

        /// <summary>
        /// The order total before tax
        /// </summary>
        public decimal TotalBeforeTax { get; set; }

        /// <summary>
        /// The order total taxes
        /// </summary>
        public IList<OrderTax> TotalTaxes { get; set; }

        /// <summary>
        /// The order total
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// The total internal cost associated with the order (based on product costs and quantities)
        /// </summary>
        public decimal TotalCost { get; set; }

        /// <summary>
        /// The total profit made (based on TotalOrder and TotalCost values)
        /// </summary>
        public decimal TotalProfit { get; set; }

        /// <summary>
        /// The profit percentage
        /// </summary>
        public decimal PercentageProfit { get; set; }

        /// <summary>
        /// The monthly revenue value
        /// </summary>
        public decimal MonthlyRunRate { get; set; }

        /// <summary>
        /// Is the order backordered
        /// </summary>
        public bool IsBackOrder { get; set; }

        /// <summary>
        /// Is the credit limit exceeded
        /// </summary>
        public bool CreditLimitExceeded { get; set; }

        /// <summary>
        /// Is the order awaiting payment
        /// </summary>
        public bool AwaitingPayment { get; set; }

        /// <summary>
        /// Details of the pricelist that the order is using
        /// </summary>
        public LitePricelist Pricelist { get; set; }

        /// <summary>
        /// Details of the campaign associated with the order, if any
        /// </summary>
        public LiteCampaign Campaign { get; set; }

        /// <summary>
        /// Creation date
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Last update date of order
        /// </summary>
        public DateTimeOffset UpdatedAt { get; set; }

        /// <summary>
        /// Collection of custom fields
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }

        /// <summary>
        /// Collection of order items
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEnumerable<OrderItem> Items { get; set; }

    }

    /// <summary>
    /// The order status
    /// </summary>
    public class OrderStatus
    {
        /// <summary>
        /// Id of the order status
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the order status
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Status type of the order
        /// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderStatusType Type { get; set; }
    }

    /// <summary>
    /// The order type
    /// </summary>
    public class OrderType
    {
        /// <summary>
        /// Id of the order type
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the order type
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Shared account reference with an int Id, used by Order, Invoice and InvoiceItemSubscription;
    /// AssetAccount adds ExternalId to the same shape.
    /// </summary>
    public class LiteAccount
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Guid Id, matching the Guid? PaymentMethodId on OrderCreate and AccountCreate.
    /// </summary>
    public class LitePaymentMethod
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Type travels as the PaymentMethodType member name.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public PaymentMethodType Type { get; set; }
    }

    /// <summary>
    /// Guid Id, whereas InvoiceTax uses an int Id, so the two are not interchangeable.
    /// </summary>
    public class OrderTax
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public decimal Amount { get; set; }
    }

    /// <summary>
    /// Guid Id like LitePaymentMethod, not int like LiteAccount.
    /// </summary>
    public class LiteCampaign
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Write shape: references are nullable ids, int for account, contact, status, type and
    /// pricelist, Guid for payment method, so unset ones stay null rather than 0. It has no Code or
    /// Items member, and OrderDate is nullable here though not on Order.
    /// </summary>
    public class OrderCreate
    {
        /// <summary>
        /// The name of the order
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The id of the account that placed the order
        /// </summary>
        public int? AccountId { get; set; }

        /// <summary>
        /// The id of the account to bill to
        /// </summary>
        public int? BillingToId { get; set; }

        /// <summary>
        /// The id of the contact who placed the order
        /// </summary>
        public int? ContactId { get; set; }

        /// <summary>
        /// The id of the order's status
        /// </summary>
        public int? StatusId { get; set; }

        /// <summary>
        /// The id of the order's type
        /// </summary>
        public int? TypeId { get; set; }

        /// <summary>
        /// The id of the order's payment method
        /// </summary>
        public Guid? PaymentMethodId { get; set; }

        /// <summary>
        /// The date that the order was placed
        /// </summary>
        public DateTimeOffset? OrderDate { get; set; }

        /// <summary>
        /// The date the order is expected to be delivered
        /// </summary>
        public DateTimeOffset? DeliveryDate { get; set; }

        /// <summary>
        /// The id of the pricelist that the order should use
        /// </summary>
        public int? PricelistId { get; set; }

        /// <summary>
        /// The order's custom fields
        /// </summary>
        public IEnumerable<CustomFieldValueSave> CustomFields { get; set; }
    }
}

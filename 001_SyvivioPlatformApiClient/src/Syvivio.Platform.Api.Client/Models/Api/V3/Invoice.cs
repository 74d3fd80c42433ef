using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// The invoice
    /// </summary>
    public class Invoice
    {
        /// <summary>
        /// The identity of the invoice
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The invoice code
        /// </summary>

        public string Code { get; set; }

        /// <summary>
        /// The invoice status
        /// </summary>
        public InvoiceStatus Status { get; set; }

        /// <summary>
        /// The invoice type
        /// </summary>
        public InvoiceType Type { get; set; }

        /// <summary>
        /// The date that the invoice was create
        /// </summary>
        public DateTimeOffset InvoiceDate { get; set; }

        /// <summary>
        /// The date that payment is due
        /// </summary>
        public DateTimeOffset DueDate { get; set; }

        /// <summary>
        /// The date that the invoice was paid
        /// </summary>
        public DateTimeOffset? PaidDate { get; set; }

        /// <summary>
        /// The invoice Account
        /// </summary>
        public LiteAccount Account { get; set; }

        ///<summary>
        /// The invoice Account billing
        /// </summary>
        public LiteAccount BillingTo { get; set; }

        /// <summary>
        /// The invoice contact
        /// </summary>
        public LiteContact Contact { get; set; }

        /// <summary>
        /// The billing address of the account that is used on the invoice
        /// </summary>
        public string BillingAdress { get; set; }

        /// <summary>
        /// The invoice payment method
        /// </summary>
        public LitePaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// The receipt indicator
        /// </summary>
        public bool IsReceipt { get; set; }

        /// <summary>
        /// The invoice trade name
        /// </summary>
        public string TradeName { get; set; }

        /// <summary>
        /// The invoice tax number
        /// </summary>
        public string TaxNumber { get; set; }

        /// <summary>
        /// The invoice tax authority
        /// </summary>
        public string TaxAuthority { get; set; }

        /// <summary>
        /// The invoice currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The invoice transaction currency
        /// </summary>
        public string TransactionCurrency { get; set; }

        /// <summary>
        /// The invoice exchange rate
        /// </summary>
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// The invoice total before tax
        /// </summary>
        public decimal TotalBeforeTax { get; set; }

        /// <summary>
        /// The invoice total taxes
        /// </summary>
        public IEnumerable<InvoiceTax> TotalTaxes { get; set; }

        /// <summary>
        /// The invoice total
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// The amount not yet paid against associated payments
        /// </summary>
        public decimal UnpaidAmount { get; set; }

        /// <summary>
        /// The invoice total cost
        /// </summary>
        public decimal TotalCost { get; set; }

        /// <summary>
        /// Creation date of invoice
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Last update date of invoice
        /// </summary>
        public DateTimeOffset UpdatedAt { get; set; }

        /// <summary>
        /// Collection of custom fields
        /// </summary>
        public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }

        /// <summary>
        /// Collection of invoice items
        /// </summary>
        public IEnumerable<InvoiceItem> Items { get; set; }
    }

    /// <summary>
    /// The invoice status
    /// </summary>
    public class InvoiceStatus
    {
        /// <summary>
        /// Id of the invoice status
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the invoice status
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Status type of the invoice
        /// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InvoiceStatusType Type { get; set; }
    }

    /// <summary>
    /// The invoice type
    /// </summary>
    public class InvoiceType
    {
        /// <summary>
        /// Id of the invoice type
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the invoice type
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Invoice type
        /// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InvoiceTypeType Type { get; set; }
    }

    /// <summary>
    /// The invoice tax that will be applied
    /// </summary>
    public class InvoiceTax
    {
        /// <summary>
        /// Id of the invoice tax
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the invoice tax
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tax amount of the invoice tax
        /// </summary>
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// The invoice item
    /// </summary>
    public class InvoiceItem
    {
        /// <summary>
        /// The identity of the item
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Lines are positioned on the invoice in the order defined by this value, and
        /// the Id
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Free form additional information to clarify the item
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The product being invoiced
        /// </summary>
        public LiteProduct Product { get; set; }

        /// <summary>
        /// Is the item to bill for an invoice a bundle
        /// </summary>
        public bool IsBundle { get; set; }

        /// <summary>
        /// The ID of the order line that created this line (when created from an order)
        /// </summary>
        public Guid? OrderItemId { get; set; }

        /// <summary>
        /// Details of Subscriptions being invoiced
        /// </summary>
        public IEnumerable<InvoiceItemSubscription> Subscriptions { get; set; }

        /// <summary>
        /// Details of One-Time Purchases being invoiced
        /// </summary>
        public IEnumerable<LiteAsset> Assets { get; set; }

        /// <summary>
        /// The start date of the time period that this billing item applies to
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }

        /// <summary>
        /// The end date of the time period that this billing item applies to
        /// </summary>
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// Details of the unit in which sales are made for the product (if the product
        /// is tracked by unit or unit of measure)
        /// </summary>
        public LiteUnit Unit { get; set; }

        /// <summary>
        /// Details of the unit of measure associated with this line, if applicable
        /// </summary>
        public LiteUnitOfMeasure UnitOfMeasure { get; set; }

        /// <summary>
        /// The unit price of the product in the transaction currency measured as units
        /// </summary>
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Quantity of units being invoiced
        /// </summary>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Total amount being billed
        /// </summary>
        public decimal? TotalOriginal { get; set; }

        /// <summary>
        /// Details of the discount, if any, associated with this line
        /// </summary>
        public LiteDiscount Discount { get; set; }

        /// <summary>
        /// Details of the promotion, if any, associated with this line
        /// </summary>
        public InvoiceItemPromotion Promotion { get; set; }

        /// <summary>
        /// The final amount being billed on this line (with any discounts, promotions,
        /// tax, etc. applied)
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// The unit cost of the product in the transaction currency measured as units
        /// </summary>
        public decimal? UnitCost { get; set; }

        /// <summary>
        /// Total cost being billed
        /// </summary>
        public decimal? TotalCost { get; set; }
    }

    /// <summary>
    /// Details of Subscriptions being invoiced
    /// </summary>
    public class InvoiceItemSubscription
    {
        /// <summary>
        /// The identity of the subscription being invoiced
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The name of the subscription being invoiced
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The account associated with the subscription being invoiced
        /// </summary>
        public LiteAccount Account { get; set; }

        /// <summary>
        /// Details of the addon, if this subscription is an addon itself
        /// </summary>
        public InvoiceItemAddon RelatedAddon { get; set; }

        /// <summary>
        /// Details of usage, if any, associated with the subscription being invoiced
        /// </summary>
        public IEnumerable<InvoiceItemUsage> Usages { get; set; }
    }

    /// <summary>
    /// Details of Addons being invoiced
    /// </summary>
    public class InvoiceItemAddon
    {
        /// <summary>
        /// The identity of the addon being invoiced
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The name of the addon being invoiced
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The promotion applicable to this line
    /// </summary>
    public class InvoiceItemPromotion
    {
        /// <summary>
        /// The identity of the promotion
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Name of the promotion
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The optional start date of the promotion (only if invoice is created from
        /// Subscriptions)
        /// </summary>
        public DateTimeOffset StartDate { get; set; }

        /// <summary>
        /// The optional end date of the promotion (only if invoice is created from Subscriptions)
        /// </summary>
        public DateTimeOffset EndDate { get; set; }

        /// <summary>
        /// The unit price, in the transaction currency, of this item, with any discounts applied
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Total amount of promotion
        /// </summary>
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Details of an Addon Being Invoiced on a Lease
    /// </summary>
    public class InvoicedLeaseAddon
    {
        /// <summary>
        /// ID of the addon being invoiced
        /// </summary>
        public Guid AddonId { get; set; }

        /// <summary>
        /// The date the addon should be activated on
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Converters.CustomDateTimeJsonConverter), "yyyy/MM/dd")]
        public DateTimeOffset ActivationDate { get; set; }

        /// <summary>
        /// Addon quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// The ID of the pricelist that the addon will use for its price
        /// </summary>
        public int? PriceListId { get; set; }
    }

    /// <summary>
    /// Differs from InvoiceStatus: Type is an InvoiceStatus3, and IsActive and IsDefault are added.
    /// </summary>
    public class InvoiceStatus2
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Written and read as the InvoiceStatus3 member name, so renaming a member changes the
        /// JSON value.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InvoiceStatus3 Type { get; set; }

        /// <summary>
        /// Plain bools: an absent IsActive or IsDefault reads as false.
        /// </summary>
        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// Same layout as InvoiceStatus2 with Type as an InvoiceType3; it differs from InvoiceType by
    /// the two flags.
    /// </summary>
    public class InvoiceType2
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Enum name on the wire, as above; renaming an InvoiceType3 member changes the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InvoiceType3 Type { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }
    }
}

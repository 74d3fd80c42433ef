using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// An account
    /// </summary>
    public class AccountV3
    {
        /// <summary>
        /// Unique identity
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of account
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Code of account
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Phone number of account
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Fax number of account
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Website of account
        /// </summary>
        public string Website { get; set; }

        /// <summary>
        /// Email address of account
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Folder containing account
        /// </summary>
        public AccountFolder Folder { get; set; }

        /// <summary>
        /// Enable ordering
        /// </summary>
        public bool OrderingEnabled { get; set; }

        /// <summary>
        /// The account to bill to
        /// </summary>
        public BillToAccount BillToAccount { get; set; }

        /// <summary>
        /// Separate invoices
        /// </summary>
        public bool SeparateInvoices { get; set; }

        /// <summary>
        /// Billing currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Transaction currency
        /// </summary>
        public string TransactionCurrency { get; set; }

        /// <summary>
        /// Is taxable
        /// </summary>
        public bool Taxable { get; set; }

        /// <summary>
        /// Credit limit
        /// </summary>
        public double CreditLimit { get; set; }

        /// <summary>
        /// Prorate billing
        /// </summary>
        public ProrateBilling ProrateBilling { get; set; }

        /// <summary>
        /// Account billing address
        /// </summary>
        [Include("billingaddress")]
        public AccountAddress BillingAddress { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        public CountryV3 Country { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public State State { get; set; }

        /// <summary>
        /// Payment Method
        /// </summary>
        public PaymentMethodV3 PaymentMethod { get; set; }

        /// <summary>
        /// Custom fields
        /// </summary>
        [Include("customfields")]
        public IEnumerable<CustomFieldsByGrouping> CustomFields { get; set; }

        /// <summary>
        /// Registration Number
        /// </summary>
        public string RegistrationNumber { get; set; }

        /// <summary>
        /// Auto invoice notification
        /// </summary>
        public bool AutoInvoiceNotification { get; set; }

        /// <summary>
        /// Trading name
        /// </summary>
        public string TradingName { get; set; }

        /// <summary>
        /// Business activity
        /// </summary>
        public string BusinessActivity { get; set; }

        /// <summary>
        /// Tax Authority
        /// </summary>
        public AccountTaxAuthority TaxAuthority { get; set; }

        /// <summary>
        /// Note type
        /// </summary>
        public NoteType NoteType { get; set; }

        /// <summary>
        /// ResellingEnabled
        /// </summary>
        public bool ResellingEnabled { get; set; }

        /// <summary>
        /// Account type
        /// </summary>
        public AccountType Type { get; set; }

        /// <summary>
        /// Account industry
        /// </summary>
        public AccountIndustry Industry { get; set; }

        /// <summary>
        /// Account lead source
        /// </summary>
        public AccountLeadSource LeadSource { get; set; }

        /// <summary>
        /// Account is backordering
        /// </summary>
        public bool IsBackordering { get; set; }

        /// <summary>
        /// Account is network reseller
        /// </summary>
        public bool IsNetworkReseller { get; set; }

        /// <summary>
        /// Not nullable: when the payload lacks it, the value stays default(DateTimeOffset),
        /// 0001-01-01 at offset zero, rather than null. UpdatedAt behaves the same.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset UpdatedAt { get; set; }

        /// <summary>
        /// Nullable, unlike the other flags on the account, so an absent value reads as null rather
        /// than false.
        /// </summary>
        public bool? IsAffiliate { get; set; }
    }

    /// <summary>
    /// Folder reference as returned on reads; AccountCreate sets the folder through FolderId
    /// instead.
    /// </summary>
    public class AccountFolder
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Bill-to reference on reads; AccountCreate sets it through BillToAccountId.
    /// </summary>
    public class BillToAccount
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Passed as a whole object by both AccountV3 and AccountCreate, unlike the other references,
    /// which AccountCreate takes as ids.
    /// </summary>
    public class ProrateBilling
    {
        public BillingDay Day { get; set; }

        public PartialCharges PartialCharges { get; set; }
    }

    /// <summary>
    /// Name and Code are plain strings; no format is enforced here.
    /// </summary>
    public class CountryV3
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// Set on create through AccountCreate.TaxAuthorityId.
    /// </summary>
    public class AccountTaxAuthority
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Type, industry and lead source share the Id and Name shape; AccountCreate takes them as the
    /// nullable TypeId, IndustryId and LeadSourceId.
    /// </summary>
    public class AccountType
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class AccountIndustry
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class AccountLeadSource
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Create a new account
    /// </summary>
    public class AccountCreate
    {
        /// <summary>
        /// Unique name of account [required]
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Unique code of account
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Account phone number
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Account fax number
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Account website
        /// </summary>
        public string Website { get; set; }

        /// <summary>
        /// Account email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Id of the account folder
        /// </summary>
        public int? FolderId { get; set; }

        /// <summary>
        /// Enable ordering for this account
        /// </summary>
        public bool OrderingEnabled { get; set; }

        /// <summary>
        /// Id of the account to bill to
        /// </summary>
        public int? BillToAccountId { get; set; }

        /// <summary>
        /// Enable separate invoices for this account
        /// </summary>
        public bool SeparateInvoices { get; set; }

        /// <summary>
        /// Billing currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Transaction currency
        /// </summary>
        public string TransactionCurrency { get; set; }

        /// <summary>
        /// Is taxable
        /// </summary>
        public bool Taxable { get; set; }

        /// <summary>
        /// Credit limit
        /// </summary>
        public double CreditLimit { get; set; }

        /// <summary>
        /// Prorate billing
        /// </summary>
        public ProrateBilling ProrateBilling { get; set; }

        /// <summary>
        /// Account billing address
        /// </summary>
        public AccountCreateBillingAddress BillingAddress { get; set; }

        /// <summary>
        /// Payment method
        /// </summary>
        public Guid? PaymentMethodId { get; set; }

        /// <summary>
        /// Custom fields
        /// </summary>
        public IEnumerable<CustomFieldValueSave> CustomFields { get; set; }

        /// <summary>
        /// Registration Number
        /// </summary>
        public string RegistrationNumber { get; set; }

        /// <summary>
        /// Auto invoice notification
        /// </summary>
        public bool AutoInvoiceNotification { get; set; }

        /// <summary>
        /// Trading name
        /// </summary>
        public string TradingName { get; set; }

        /// <summary>
        /// Business activity
        /// </summary>
        public string BusinessActivity { get; set; }

        /// <summary>
        /// Tax authority Id
        /// </summary>
        public int? TaxAuthorityId { get; set; }

        /// <summary>
        /// Note type
        /// </summary>
        public NoteType NoteType { get; set; }

        /// <summary>
        /// Account type
        /// </summary>
        public int? TypeId { get; set; }

        /// <summary>
        /// Account industry
        /// </summary>
        public int? IndustryId { get; set; }

        /// <summary>
        /// Account lead source
        /// </summary>
        public int? LeadSourceId { get; set; }

        /// <summary>
        /// ResellingEnabled
        /// </summary>
        public bool ResellingEnabled { get; set; }

        /// <summary>
        /// Kept nullable as on AccountV3, so leaving it unset keeps null instead of false; the
        /// other bools in this class read false when unset.
        /// </summary>
        public bool? IsAffiliate { get; set; }
    }

    /// <summary>
    /// FromDate and ToDate are not nullable, so an open-ended range cannot be held as null here.
    /// </summary>
    public class AccountPricelist
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public DateTimeOffset FromDate { get; set; }

        public DateTimeOffset ToDate { get; set; }

        public string Currency { get; set; }
    }

    /// <summary>
    /// Full account read plus its sync options. SyncOptions carries the include key "syncOptions",
    /// next to "billingaddress" and "customfields" inherited from AccountV3.
    /// </summary>
    public class AccountSynchronizationDto : AccountV3
    {
        [Include("syncOptions")]
        public AccountSyncOptions SyncOptions { get; set; }
    }

    /// <summary>
    /// Same three string members as AccountSyncOption, declared in a different order.
    /// </summary>
    public class AccountSyncOptionOld
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Alias { get; set; }
    }

    /// <summary>
    /// Status and Comments are free strings; no set of status values is fixed here. Account carries
    /// the full synchronization DTO, including its SyncOptions member.
    /// </summary>
    public class AccountSynchronizationInfo
    {
        public string Status { get; set; }

        public string Comments { get; set; }

        public string ExternalId { get; set; }

        public AccountSynchronizationDto Account { get; set; }
    }

    public class AccountSyncOption
    {
        public string Name { get; set; }

        public string Alias { get; set; }

        public string Value { get; set; }
    }

    public class AccountSyncOptions
    {
        public IList<AccountSystem> Systems { get; set; }
    }

    /// <summary>
    /// Each system carries its own Options list, so one option Name can appear once per system.
    /// Code is a string here, while UpdateSyncOption.systemCode is an int.
    /// </summary>
    public class AccountSystem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public List<AccountSyncOption> Options { get; set; }
    }
}

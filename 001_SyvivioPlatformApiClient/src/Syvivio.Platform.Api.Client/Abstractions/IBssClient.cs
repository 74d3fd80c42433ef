/*
 * Declares the client contract for an account, subscription, pricing, order and invoicing API: an
 * obsolete group of calls in the V2 region, followed by calls that mostly use the V3 models. List
 * endpoints usually come in pairs. One overload returns Task<IPaginatedData<T>> for a given page
 * and size, and the other is parameterless and returns a fetch object. Later list calls add
 * include, filter and orderBy strings. Many names are reused across versions, so the overload a
 * call binds to follows from C# overload resolution on argument count and types. The interface
 * itself implies no shared state and no required call order.
 */
using Syvivio.Platform.Api.Client.Models.Api;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using Syvivio.Platform.Api.Client.Models.Api.V3.Overview;
using Microsoft.AspNetCore.JsonPatch;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using V3 = Syvivio.Platform.Api.Client.Models.Api.V3;
using Country = Syvivio.Platform.Api.Client.Models.Api.Country;
using Subscription = Syvivio.Platform.Api.Client.Models.Api.Subscription;

namespace Syvivio.Platform.Api.Client.Abstractions
{
    /// <summary>
    /// Both Models.Api and Models.Api.V3 are imported and each defines Country and Subscription, so
    /// the aliases above make bare Country and Subscription mean the older models; without them
    /// those names would be ambiguous and fail to compile, and the V3 forms are written V3.Country
    /// and V3.Subscription.
    /// </summary>
    public interface IBssClient
    {
        #region V2
        #region Account
        /// <summary>
        /// Every member marked Obsolete here omits the error flag, so callers still compile but get
        /// a warning carrying this message.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<int> CreateAccount(AccountDetails account);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<Guid> CreateSubscription(CreateSubscriptionRequest subscription);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task AddAddonToSubscription(AddAddonToSubscriptionRequest request);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<AccountInfo> GetAccount(int id);
        /// <summary>
        /// Page has no default here, so a call with no arguments can only bind to the parameterless
        /// overload below.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Account>> GetAccounts(int page, int size = 100);
        /// <summary>
        /// This returns a fetch object rather than a Task, so the caller awaits nothing at this
        /// call.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Account> GetAccounts();
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<Guid> CreateInvoicedSubscription(InvoicedLease subscription);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<List<AccountSubscription>> GetAccountSubscriptionsProductDetails(int accountId, Guid productId);
        #endregion Account

        #region Country
        /// <summary>
        /// Both parameters have defaults, but GetCountries() still binds to the parameterless
        /// overload, because C# prefers a candidate that needs no default arguments; pass a page to
        /// get this Task form.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Country>> GetCountries(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Country> GetCountries();
        /// <summary>
        /// No country id is taken here, unlike GetOrganizationCountryStates(countryId) further
        /// down.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<State>> GetCountryStates(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<State> GetCountryStates();
        #endregion Country

        #region Currency
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Currency>> GetCurrencies(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Currency> GetCurrencies();
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<Currency> GetDefaultCurrency();
        #endregion Currency

        #region PaymentMethod
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<PaymentMethod>> GetPaymentMethods(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<PaymentMethod> GetPaymentMethods();
        #endregion PaymentMethod

        #region Price
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Price>> GetPriceList(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Price> GetPriceList();
        #endregion Price

        #region Service

        /// <summary>
        /// The extra includeAddons argument keeps this overload apart from GetSubscription(Guid),
        /// which returns an ISingleFetch of the V3 model instead.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<Subscription> GetSubscription(Guid id, bool includeAddons);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Subscription>> GetSubscriptions(int page = 1, int size = 100, int? accountId = null, int? systemId = null, bool includeAddons = false);

        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task CancelSubscription(Guid id, CancelSubscriptionRequest body);

        /// <summary>
        /// An addon is addressed by both its subscription id and its own id, and the body type
        /// differs from the subscription cancel above.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task CancelAddon(Guid subscriptionId, Guid addonId, CancelAddonRequest body);


        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task ChangeQuantityAddon(Guid subscriptionId, Guid addonId, ChangeQuantityRequest body);
        /// <summary>
        /// Uses the same ChangeQuantityRequest as the addon form, minus the addon id.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task ChangeQuantitySubscription(Guid subscriptionId, ChangeQuantityRequest body);
        #endregion Service

        #region Tax
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Tax>> GetTaxes(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Tax> GetTaxes();
        /// <summary>
        /// GetTaxRulesByTaxId(taxId) with one argument binds to the fetch overload below, since
        /// this one would need both defaults substituted.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<TaxRule>> GetTaxRulesByTaxId(int taxId, int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<TaxRule> GetTaxRulesByTaxId(int taxId);
        #endregion Tax

        #region Unit
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Unit>> GetUnits(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Unit> GetUnits();
        /// <summary>
        /// Same shape as GetUnits, returning Unit items from a separate call.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<IPaginatedData<Unit>> GetUnitsRecurring(int page = 1, int size = 100);
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        IPaginatedFetch<Unit> GetUnitsRecurring();
        #endregion Unit

        #region Update
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task UpdateAccountExternalId(int id, ExternalIdUpdate body);
        #endregion Update

        #region System
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task UpdateSyncOptions(int accountId, UpdateSyncOption syncOption);
        #endregion System

        #region Organization
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<Organization> GetOrganizationInfo();
        #endregion Organization

        /// <summary>
        /// Returns the whole list at once, with no page or size.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<List<Price>> GetPriceListsByAccountId(int accountId);

        /// <summary>
        /// Suspend and activate both return SubscriptionActionResponse, but they take different
        /// request types.
        /// </summary>
        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<SubscriptionActionResponse> SuspendSubscription(Guid subscriptionId, SubscriptionActionRequest request);

        [Obsolete("ElmeNia API V2.2 is obsolete. Consider moving to a newer version.")]
        Task<SubscriptionActionResponse> ActivateSubscription(Guid subscriptionId, ActivateSubscriptionRequest request);

        /// <summary>
        /// Unlike the rest of this region it carries no Obsolete attribute, so calling it raises no
        /// warning; it returns a plain Task, so its outcome reaches the caller only through the
        /// task completing or faulting.
        /// </summary>
        Task Verify();
        #endregion V2

        /// <summary>
        /// Takes the external id as a plain string, while SetAddonExternalId wraps it in
        /// AddonExternalId and returns one.
        /// </summary>
        Task SetSubscriptionExternalId(Guid id, string externalId);
        /// <summary>
        /// Get and Set use the same string-to-string shape, and Set hands a dictionary back.
        /// </summary>
        Task<Dictionary<string, string>> GetAddonSyncronizationExtraDetails(Guid addonId);
        Task<Dictionary<string, string>> SetAddonSyncronizationExtraDetails(Guid addonId, Dictionary<string, string> extraDetails);
        Task AssignPriceListToAccount(int accountID, int priceListId);
        Task<ProductFull> GetProduct(Guid id);
        /// <summary>
        /// Same id as GetProduct, but it returns a fetch object instead of a Task.
        /// </summary>
        ISingleFetch<ProductFull> GetProductV3(Guid id);
        Task<List<ProductTypeSynchronizationInfoDto>> GetProductTypesBySystemId(int systemID);
        /// <summary>
        /// Defaults are active products only, no addons, and no extra characteristics, addons or
        /// custom fields; a null productTypeIds is the default.
        /// </summary>
        Task<IPaginatedData<ProductFull>> GetProducts(int page = 1, int size = 100, IEnumerable<Guid> productTypeIds = null, bool isActive = true, bool isAddon = false, bool includeAllCharacteristics = false, bool includeAddons = false, bool includeCustomFields = false);
        /// <summary>
        /// GetProducts() binds here rather than to the Task overload above.
        /// </summary>
        IPaginatedFetch<ProductFull> GetProducts();
        ISingleFetch<V3.Subscription> GetSubscription(Guid id);
        IPaginatedFetch<V3.Subscription> GetSubscriptions();
        /// <summary>
        /// Filters by collections of account and product ids, whereas the obsolete overload filters
        /// by a single nullable accountId and systemId.
        /// </summary>
        Task<IPaginatedData<V3.Subscription>> GetSubscriptions(int page = 1, int size = 100, IEnumerable<int> accountIds = null, IEnumerable<Guid> productIds = null);
        Task<List<ExchangeRate>> GetExchangeRates(Guid currencyId);
        Task<List<ProductPricelist>> GetProductPriceLists(Guid productId);
        /// <summary>
        /// All three ids are required to pick one price list.
        /// </summary>
        Task<LitePricelist> GetAccountProductPriceList(int accountId, Guid productId, Guid unitId);
        /// <summary>
        /// Returns IFetch rather than a paginated or single fetch, keyed only by system id.
        /// </summary>
        IFetch<AccountSynchronizationInfo> GetSynchronizedAccounts(int systemId);
        Task<AccountSyncOptions> GetAccountSyncOptions(int accountId, int systemId);
        Task<AccountAddress> GetAccountBillingAddress(int accountId);
        Task<List<AccountAddress>> GetAccountAddresses(int accountId);
        /// <summary>
        /// GetAccountsV3() with no arguments binds here; the Task overload further down takes
        /// pageIndex, pageSize, include and filter with no defaults.
        /// </summary>
        IPaginatedFetch<AccountV3> GetAccountsV3();
        Task<List<PriceGroupItem>> GetPriceListGroup(int priceListId, Guid priceGroupId, bool showAll = false);
        /// <summary>
        /// A lone int binds here; adding an include string selects the overload further down.
        /// </summary>
        ISingleFetch<AccountV3> GetAccountV3(int id);
        Task<AccountV3> CreateAccountV3(AccountCreate accounts);
        Task<AccountAddress> CreateAccountAddress(int accountId, AccountCreateAddress address);
        Task<List<AccountPricelist>> GetAccountPriceLists(int accountId);
        IFetch<ProductTypeSynchronizationInfo> GetProductTypeSynchronizationInfo(int systemId);
        Task<List<PricelistItemV3>> GetPricelistItemV3(int priceListId);
        Task<IPaginatedData<OrganizationLanguage>> GetOrganizationLanguages(int page, int size = 100);
        IPaginatedFetch<OrganizationLanguage> GetOrganizationLanguages();
        IPaginatedFetch<V3.Country> GetOrganizationCountries();
        ISingleFetch<V3.Country> GetOrganizationCountry(int countryId);
        Task<List<CountryState>> GetOrganizationCountryStates(int countryId);
        Task<CountryState> CreateNewState(int countryId, CountryStateCreate createDto);
        /// <summary>
        /// The change is sent as a JsonPatchDocument over CountryStatePatch, a set of typed patch
        /// operations, rather than as a full replacement object; it needs both the country id and
        /// the state id.
        /// </summary>
        Task<CountryState> ChangeState(int countryId, int stateId, JsonPatchDocument<CountryStatePatch> patchDoc);
        IPaginatedFetch<CurrencyV3> GetOrganizationCurrencies();
        ISingleFetch<AccountOverview> GetAccountOverview(int accountId);
        /// <summary>
        /// Currency is a string, while AccountId and CountryId are optional and default to null.
        /// </summary>
        ISingleFetch<ProductPriceSimple> GetProductExternalPricing(Guid productId, Guid UnitId, string Currency, int? AccountId = null, int? CountryId = null);
        IPaginatedFetch<FutureAction> GetFutureActions();
        Task<FutureAction> GetFutureActionById(Guid id);
        /// <summary>
        /// The patch is typed on AccountV3 itself, so operation paths refer to that model's
        /// members.
        /// </summary>
        Task<AccountV3> UpdateAccount(int accountId, JsonPatchDocument<AccountV3> operations);
        Task<Guid> AddAddonInvoiced(Guid subscriptionId, InvoicedLeaseAddon invoicedLeaseAddon);
        Task<AddonExternalId> SetAddonExternalId(Guid addonId, AddonExternalId externalId);
        Task<List<ProductFull>> GetProductAddons(Guid id);
        Task<ProductPricing> GetProductPricing(Guid productId);
        /// <summary>
        /// Three GetContact overloads exist. No arguments bind here, GetContact(5) binds to the
        /// page overload with 5 as the page, and only GetContact(5, include) treats the int as a
        /// contact id.
        /// </summary>
        IPaginatedFetch<Contact> GetContact();
        /// <summary>
        /// Page has no default, and the accountIds and include filters default to null.
        /// </summary>
        Task<IPaginatedData<Contact>> GetContact(int page, int size = 100, IEnumerable<int> accountIds = null, string include = null);
        Task<Contact> CreateContact(ContactCreate contact);
        IPaginatedFetch<Order> GetOrders();
        ISingleFetch<Order> GetOrder(Guid id);
        /// <summary>
        /// Orders are keyed by Guid; their items are addressed by the order id, plus an item id for
        /// single-item calls.
        /// </summary>
        Task<Order> CreateOrder(OrderCreate order);
        Task DeleteOrder(Guid id);
        /// <summary>
        /// Execution returns nothing, and the outcome is read separately through
        /// GetOrderExecutionStatus with the same id.
        /// </summary>
        Task ExecuteOrder(Guid id);
        Task<OrderExecutionStatus> GetOrderExecutionStatus(Guid id);
        /// <summary>
        /// Without include this returns an IFetch; with include, the overload further down returns
        /// a Task of a list.
        /// </summary>
        IFetch<OrderItem> GetOrderItems(Guid orderId);
        ISingleFetch<OrderItem> GetOrderItem(Guid orderId, Guid itemId);
        Task<OrderItem> CreateOrderItem(Guid orderId, OrderItemCreate orderItem);
        Task DeleteOrderItem(Guid orderId, Guid itemId);

        /// <summary>
        /// Each custom-field Set mirrors its Get, taking the values to save and returning the same
        /// grouped shape.
        /// </summary>
        Task<List<CustomFieldsByGroupingDto>> GetSubscriptionCustomFields(Guid subscriptionId);
        Task<List<CustomFieldsByGroupingDto>> SetSubscriptionCustomFields(Guid subscriptionId, IEnumerable<CustomFieldValueSave> values);

        Task<List<CustomFieldsByGroupingDto>> GetProductCustomFields(Guid productId);
        Task<List<CustomFieldsByGroupingDto>> SetProductCustomFields(Guid productId, IEnumerable<CustomFieldValueSave> values);

        /// <summary>
        /// Paginated per product, unlike the account-wide lists.
        /// </summary>
        IPaginatedFetch<ProductBillingFrequencyOption> GetProductBillingFrequencyOptions(Guid productId);

        IPaginatedFetch<SubscriptionCustomField> GetSetupSubscriptionCustomFields();

        /// <summary>
        /// Keyed by system id, like the other synchronization calls.
        /// </summary>
        IPaginatedFetch<ApplicationInstanceProduct> GetSynchronizationProducts(int systemId);
        /// <summary>
        /// orderBy is the only optional parameter, and include and filter must be passed even if
        /// null.
        /// </summary>
        Task<IPaginatedData<AccountV3>> GetAccountsV3(int pageIndex, int pageSize, string include, string filter, string orderBy = null);

        ISingleFetch<AccountV3> GetAccountV3(int accountId, string include);
        Task<IPaginatedData<TaxAuthority>> GetTaxAuthorities(int pageIndex, int pageSize, string filter, string orderBy = null);
        Task<IPaginatedData<PaymentMethodV3>> GetPaymentMethodsV3(int pageIndex, int pageSize, string filter, string orderBy = null);
        Task<IPaginatedData<IndustryV3>> GetOrganizationIndustries(int pageIndex, int pageSize, string filter, string orderBy = null);
        Task<IPaginatedData<LeadSource>> GetOrganizationLeadSources(int pageIndex, int pageSize, string filter, string orderBy = null);
        /// <summary>
        /// Unlike GetAccountsV3, orderBy has no default here.
        /// </summary>
        Task<IPaginatedData<ContactV3>> GetContacts(int pageIndex, int pageSize, string include, string filter, string orderBy);
        ISingleFetch<ContactV3> GetContact(int contactId, string include);
        Task<List<CustomFieldsByGroupingDto>> GetContactCustomFields(int contactId);
        ISingleFetch<Order> GetOrderV3(Guid orderId, string include);
        ISingleFetch<Asset> GetAsset(Guid assetId, string include);
        Task<IPaginatedData<Asset>> GetAssets(int pageIndex, int pageSize, string include, string filter, string orderBy);
        Task<List<Characteristics>> GetAssetCharacteristics(Guid assetId, string include);
        Task<List<CustomFieldsByGroupingDto>> GetAssetCustomFields(Guid assetId);
        /// <summary>
        /// transactionCurrency is required on every invoice read, the list, single and item calls
        /// alike.
        /// </summary>
        Task<IPaginatedData<Invoice>> GetInvoices(int pageIndex, int pageSize, string include, string filter, string orderBy, bool transactionCurrency);
        ISingleFetch<Invoice> GetInvoice(Guid invoiceId, string include, bool transactionCurrency);
        /// <summary>
        /// analysis and transactionCurrency are both required flags with no defaults.
        /// </summary>
        Task<List<InvoiceItem>> GetInvoiceItems(Guid invoiceId, bool analysis, bool transactionCurrency);
        Task<List<CustomFieldsByGroupingDto>> GetInvoiceCustomFields(Guid invoiceId);
        /// <summary>
        /// Returns the invoice after cancellation, not a bare Task.
        /// </summary>
        Task<Invoice> CancelInvoice(Guid invoiceId);
        ISingleFetch<OrganizationInfo> GetOrganizationInfoV3();
        /// <summary>
        /// Tax rules are fetched separately by tax id through GetOrganizationTaxRules.
        /// </summary>
        Task<IPaginatedData<TaxV3>> GetOrganizationTaxes(int pageIndex, int pageSize, string include, string filter, string orderBy);
        Task<List<TaxRuleV3>> GetOrganizationTaxRules(int taxId);
        /// <summary>
        /// Keyed by a unit group id, not a unit id.
        /// </summary>
        Task<List<UnitV3>> GetOrganizationUnits(int unitGroupId);
        Task<IPaginatedData<InvoiceType2>> GetOrganizationInvoiceTypes(int pageIndex, int pageSize, string filter, string orderBy);
        Task<IPaginatedData<InvoiceStatus2>> GetOrganizationInvoiceStatuses(int pageIndex, int pageSize, string filter, string orderBy);
        Task<IPaginatedData<SystemCountry>> GetSystemValueCountries(int pageIndex, int pageSize, string include, string filter, string orderBy = null);
        Task<List<SystemCountryState>> GetSystemValueCountryStates(int countryId);
        /// <summary>
        /// Takes pageIndex and pageSize with no defaults, while the two calls after it return
        /// single fetch objects without paging.
        /// </summary>
        Task<IPaginatedData<UsageLegacy>> GetSubscriptionsAzureUsage(Guid subscriptionId, int pageIndex, int pageSize);
        ISingleFetch<UsagesByMeter> GetSubscriptionsAzurePlanByMeterUsage(Guid subscriptionId);
        ISingleFetch<UsagesByResource> GetSubscriptionsAzurePlanByResourceUsage(Guid subscriptionId);
        Task<List<SubscriptionAddon>> GetSubscriptionAddons(Guid subscriptionId);
        /// <summary>
        /// The string include and filter parameters keep this apart from the collection-filter
        /// overload; orderBy defaults to null.
        /// </summary>
        Task<IPaginatedData<V3.Subscription>> GetSubscriptions(int pageIndex, int pageSize, string include, string filter, string orderBy = null);
        /// <summary>
        /// Requires four arguments, so GetOrganizationCurrencies() still binds to the fetch
        /// overload.
        /// </summary>
        Task<IPaginatedData<CurrencyV3>> GetOrganizationCurrencies(int pageIndex, int pageSize, string filter, string orderBy);
        /// <summary>
        /// Four arguments with filter and orderBy bind here, while one or two ints bind to the page
        /// and size overload.
        /// </summary>
        Task<IPaginatedData<OrganizationLanguage>> GetOrganizationLanguages(int pageIndex, int pageSize, string filter, string orderBy);
        Task<IPaginatedData<Order>> GetOrders(int pageIndex, int pageSize, string include, string filter, string orderBy);
        /// <summary>
        /// Adding include changes the result from an IFetch to a Task of the whole list.
        /// </summary>
        Task<List<OrderItem>> GetOrderItems(Guid orderId, string include);
        /// <summary>
        /// The include string is the only difference from the two-Guid GetOrderItem overload.
        /// </summary>
        ISingleFetch<OrderItem> GetOrderItem(Guid orderId, Guid itemId, string include);
    }
}

/*
 * Wraps the platform's REST API in typed methods. Each public member builds a relative path and,
 * where needed, a query string. It then either sends one request at once through Send, GetPage or
 * CreateAndReadId, or returns a fetch object built on the same HttpClient. Every request passes
 * through the handler chosen at construction: bearer token, OAuth2 credentials, or one supplied by
 * the caller. The version argument picks the API shape: 3 adds an X-Api-Version header and reads
 * the V3 page wrapper, while 2 sends no header and reads the older one. A non-success status
 * throws before any body is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Abstractions;
using Syvivio.Platform.Api.Client.Extensions;
using Syvivio.Platform.Api.Client.Handlers;
using Syvivio.Platform.Api.Client.Models.Api;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using Syvivio.Platform.Api.Client.Models.Api.V3.Overview;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using V3 = Syvivio.Platform.Api.Client.Models.Api.V3;
using Country = Syvivio.Platform.Api.Client.Models.Api.Country;
using Subscription = Syvivio.Platform.Api.Client.Models.Api.Subscription;

namespace Syvivio.Platform.Api.Client
{
    /// <summary>
    /// Owns the HttpClient and the handler it wraps and releases both in Dispose; every method
    /// shares this single HttpClient for its requests.
    /// </summary>
    public sealed class BssClient : IBssClient, IDisposable
    {
        private readonly HttpClient _httpClient;
        private readonly BssClientHandler _handler;

        /// <summary>
        /// Authenticates with a ready-made token through BearerTokenBssClientHandler; logger and
        /// maxConnectionsPerServer are passed through to that handler.
        /// </summary>
        public BssClient(
            string cloudPlatformToken,
            Uri cloudPlatformBaseUri,
            ILogger logger,
            int maxConnectionsPerServer = 1
        ) : this(new BearerTokenBssClientHandler(cloudPlatformToken, logger, maxConnectionsPerServer), cloudPlatformBaseUri)
        {
            // nothing to do here
        }

        /// <summary>
        /// Builds an OAuth2BssClientHandler from client credentials plus a username and password;
        /// unlike the token variant, this handler also receives the base URI.
        /// </summary>
        public BssClient(
            string client_id,
            string client_secret,
            string username,
            string password,
            Uri cloudPlatformBaseUri,
            ILogger logger,
            int maxConnectionsPerServer = 1
        ) : this(new OAuth2BssClientHandler(cloudPlatformBaseUri, client_id, client_secret, username, password, logger, maxConnectionsPerServer), cloudPlatformBaseUri)
        {
            // nothing to do here
        }

        /// <summary>
        /// Every constructor ends here. Relative paths such as "accounts" are resolved against
        /// cloudPlatformBaseUri by standard URI rules, so the base path must end in "/" or its last
        /// segment is replaced.
        /// </summary>
        public BssClient(BssClientHandler handler, Uri cloudPlatformBaseUri)
        {
            _handler = handler;
            // The 15-minute Timeout covers each whole request, including buffering the response
            // body; when it runs out, HttpClient cancels the call with a TaskCanceledException.
            _httpClient = new HttpClient(_handler)
            {
                BaseAddress = cloudPlatformBaseUri,
                Timeout = TimeSpan.FromMinutes(15)
            };
            // Clearing first makes application/json the only Accept value sent with every request.
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Disposes the HttpClient first and then the handler it was built on; calls made through
        /// this client afterwards throw ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _httpClient.Dispose();
            _handler.Dispose();
        }

        #region V2
        /// <summary>
        /// The V2 region passes version 2 explicitly, so none of these requests carries the
        /// X-Api-Version header and paged calls read PaginatedData&lt;T&gt;. CreateAccount and
        /// CreateSubscription POST the body and return only the id from the JSON response: an int
        /// for accounts and a Guid for subscriptions.
        /// </summary>
        public Task<int> CreateAccount(AccountDetails account) => CreateAndReadId<int>("accounts", 2, account);
        public Task<Guid> CreateSubscription(CreateSubscriptionRequest subscription) => CreateAndReadId<Guid>("subscriptions", 2, subscription);
        public Task AddAddonToSubscription(AddAddonToSubscriptionRequest request) => Send(HttpMethod.Post, "subscriptions/addons", 2, request);
        public Task<AccountInfo> GetAccount(int id) => Send<AccountInfo>(HttpMethod.Get, $"accounts/{id}", 2);
        /// <summary>
        /// Each paged resource has two forms. The Task overload fetches one page now, with page and
        /// size in the query: GetAccounts(2) requests accounts?page=2&amp;size=100. The
        /// parameterless one returns a PaginatedFetch over the same path and version.
        /// </summary>
        public Task<IPaginatedData<Account>> GetAccounts(int page, int size = 100) => GetPage<Account>("accounts", 2, page, size);
        public IPaginatedFetch<Account> GetAccounts() => FetchPages<Account>("accounts", 2);
        public Task<Guid> CreateInvoicedSubscription(InvoicedLease subscription) => CreateAndReadId<Guid>("subscriptions/invoiced", 2, subscription);
        /// <summary>
        /// The filter is one condition on productId; Query escapes it, so the spaces in "productId
        /// eq ..." are sent as %20.
        /// </summary>
        public Task<List<AccountSubscription>> GetAccountSubscriptionsProductDetails(int accountId, Guid productId) => Send<List<AccountSubscription>>(HttpMethod.Get, Query($"accounts/{accountId}/subscriptions", ("$filter", $"productId eq {productId}")), 2);

        public Task<IPaginatedData<Country>> GetCountries(int page = 1, int size = 100) => GetPage<Country>("countries", 2, page, size);
        public IPaginatedFetch<Country> GetCountries() => FetchPages<Country>("countries", 2);
        public Task<IPaginatedData<State>> GetCountryStates(int page = 1, int size = 100) => GetPage<State>("states", 2, page, size);
        public IPaginatedFetch<State> GetCountryStates() => FetchPages<State>("states", 2);

        public Task<IPaginatedData<Currency>> GetCurrencies(int page = 1, int size = 100) => GetPage<Currency>("currencies", 2, page, size);
        public IPaginatedFetch<Currency> GetCurrencies() => FetchPages<Currency>("currencies", 2);
        public Task<Currency> GetDefaultCurrency() => Send<Currency>(HttpMethod.Get, "currencies/default", 2);

        public Task<IPaginatedData<PaymentMethod>> GetPaymentMethods(int page = 1, int size = 100) => GetPage<PaymentMethod>("paymentmethods", 2, page, size);
        public IPaginatedFetch<PaymentMethod> GetPaymentMethods() => FetchPages<PaymentMethod>("paymentmethods", 2);

        public Task<IPaginatedData<Price>> GetPriceList(int page = 1, int size = 100) => GetPage<Price>("pricelists", 2, page, size);
        public IPaginatedFetch<Price> GetPriceList() => FetchPages<Price>("pricelists", 2);

        /// <summary>
        /// When includeAddons is false the include value is null and Query drops it, leaving just
        /// subscriptions/{id}.
        /// </summary>
        public Task<Subscription> GetSubscription(Guid id, bool includeAddons) => Send<Subscription>(HttpMethod.Get, Query($"subscriptions/{id}", ("include", includeAddons ? "addons" : null)), 2);
        /// <summary>
        /// Each optional id adds one condition. And joins the ones present with " and " and returns
        /// null when both are null, so $filter is left out. For accountId 7 and systemId null the
        /// filter is "accountId eq 7".
        /// </summary>
        public Task<IPaginatedData<Subscription>> GetSubscriptions(int page = 1, int size = 100, int? accountId = null, int? systemId = null, bool includeAddons = false)
            => GetPage<Subscription>("subscriptions", 2, page, size, includeAddons ? "addons" : null, And(accountId == null ? null : $"accountId eq {accountId}", systemId == null ? null : $"systemId eq {systemId}"));
        public Task CancelSubscription(Guid id, CancelSubscriptionRequest body) => Send(HttpMethod.Post, $"subscriptions/{id}/cancel", 2, body);
        public Task CancelAddon(Guid subscriptionId, Guid addonId, CancelAddonRequest body) => Send(HttpMethod.Post, $"subscriptions/{subscriptionId}/addons/{addonId}/cancel", 2, body);
        public Task ChangeQuantityAddon(Guid subscriptionId, Guid addonId, ChangeQuantityRequest body) => Send(HttpMethod.Post, $"subscriptions/{subscriptionId}/addons/{addonId}/changequantity", 2, body);
        public Task ChangeQuantitySubscription(Guid subscriptionId, ChangeQuantityRequest body) => Send(HttpMethod.Post, $"subscriptions/{subscriptionId}/changequantity", 2, body);

        public Task<IPaginatedData<Tax>> GetTaxes(int page = 1, int size = 100) => GetPage<Tax>("taxes", 2, page, size);
        public IPaginatedFetch<Tax> GetTaxes() => FetchPages<Tax>("taxes", 2);
        public Task<IPaginatedData<TaxRule>> GetTaxRulesByTaxId(int taxId, int page = 1, int size = 100) => GetPage<TaxRule>($"taxes/{taxId}/taxrules", 2, page, size);
        public IPaginatedFetch<TaxRule> GetTaxRulesByTaxId(int taxId) => FetchPages<TaxRule>($"taxes/{taxId}/taxrules", 2);

        public Task<IPaginatedData<Unit>> GetUnits(int page = 1, int size = 100) => GetPage<Unit>("units", 2, page, size);
        public IPaginatedFetch<Unit> GetUnits() => FetchPages<Unit>("units", 2);
        public Task<IPaginatedData<Unit>> GetUnitsRecurring(int page = 1, int size = 100) => GetPage<Unit>("units/recurring", 2, page, size);
        public IPaginatedFetch<Unit> GetUnitsRecurring() => FetchPages<Unit>("units/recurring", 2);

        public Task UpdateAccountExternalId(int id, ExternalIdUpdate body) => Send(HttpMethod.Put, $"accounts/{id}/externalid", 2, body);
        public Task UpdateSyncOptions(int accountId, UpdateSyncOption syncOption) => Send(HttpMethod.Put, $"accounts/{accountId}/syncoptions", 2, syncOption);
        public Task<Organization> GetOrganizationInfo() => Send<Organization>(HttpMethod.Get, "organization", 2);
        public Task<List<Price>> GetPriceListsByAccountId(int accountId) => Send<List<Price>>(HttpMethod.Get, $"accounts/{accountId}/pricelists", 2);
        /// <summary>
        /// Unlike CancelSubscription, suspend and activate read a SubscriptionActionResponse from
        /// the response body.
        /// </summary>
        public Task<SubscriptionActionResponse> SuspendSubscription(Guid subscriptionId, SubscriptionActionRequest request) => Send<SubscriptionActionResponse>(HttpMethod.Post, $"subscriptions/{subscriptionId}/suspend", 2, request);
        public Task<SubscriptionActionResponse> ActivateSubscription(Guid subscriptionId, ActivateSubscriptionRequest request) => Send<SubscriptionActionResponse>(HttpMethod.Post, $"subscriptions/{subscriptionId}/activate", 2, request);
        /// <summary>
        /// Requests the organization resource without reading the body; it completes only on a
        /// success status and throws from EnsureSuccessStatusCode otherwise.
        /// </summary>
        public Task Verify() => Send(HttpMethod.Get, "organization", 2);
        #endregion V2

        /// <summary>
        /// From here on most calls use the default version 3 and send the X-Api-Version header;
        /// here the externalId string is wrapped in an UpdateExternalId body.
        /// </summary>
        public Task SetSubscriptionExternalId(Guid id, string externalId) => Send(HttpMethod.Put, $"subscriptions/{id}/externalid", 3, new UpdateExternalId { externalId = externalId });
        /// <summary>
        /// Leaves out the version argument, so this GET is sent as version 3 like the rest of this
        /// section.
        /// </summary>
        public Task<Dictionary<string, string>> GetAddonSyncronizationExtraDetails(Guid addonId) => Send<Dictionary<string, string>>(HttpMethod.Get, $"addons/{addonId}/synchronization/extradetails");
        public Task<Dictionary<string, string>> SetAddonSyncronizationExtraDetails(Guid addonId, Dictionary<string, string> extraDetails) => Send<Dictionary<string, string>>(HttpMethod.Put, $"addons/{addonId}/synchronization/extradetails", 3, extraDetails);
        /// <summary>
        /// The body is an anonymous object, serialized with a single id property that holds
        /// priceListId.
        /// </summary>
        public Task AssignPriceListToAccount(int accountID, int priceListId) => Send(HttpMethod.Post, $"accounts/{accountID}/pricelists", 3, new { id = priceListId });
        /// <summary>
        /// GetProduct sends the GET at once; GetProductV3 returns a SingleFetch over the same path
        /// instead.
        /// </summary>
        public Task<ProductFull> GetProduct(Guid id) => Send<ProductFull>(HttpMethod.Get, $"products/{id}");
        public ISingleFetch<ProductFull> GetProductV3(Guid id) => FetchSingle<ProductFull>($"products/{id}");
        public Task<List<ProductTypeSynchronizationInfoDto>> GetProductTypesBySystemId(int systemID) => Send<List<ProductTypeSynchronizationInfoDto>>(HttpMethod.Get, $"systems/{systemID}/producttypes");
        /// <summary>
        /// The include value lists only the enabled expansions, joined by commas, and is left out
        /// when none are set. The filter always holds isActive and isAddon, lowercased because
        /// bool.ToString gives "True" or "False". When any type ids are given, it adds a
        /// parenthesized or-list of product types. With the defaults and two ids a and b, the
        /// filter is "isActive eq true and isAddon eq false and (productType/id eq a or
        /// productType/id eq b)".
        /// </summary>
        public Task<IPaginatedData<ProductFull>> GetProducts(int page = 1, int size = 100, IEnumerable<Guid> productTypeIds = null, bool isActive = true, bool isAddon = false, bool includeAllCharacteristics = false, bool includeAddons = false, bool includeCustomFields = false)
            => GetPage<ProductFull>("products", 3, page, size,
                Join(",", includeAllCharacteristics ? "characteristics" : null, includeAddons ? "addons" : null, includeCustomFields ? "customFields" : null),
                And($"isActive eq {isActive.ToString().ToLowerInvariant()}", $"isAddon eq {isAddon.ToString().ToLowerInvariant()}", productTypeIds?.Any() == true ? "(" + string.Join(" or ", productTypeIds.Select(t => $"productType/id eq {t}")) + ")" : null));
        public IPaginatedFetch<ProductFull> GetProducts() => FetchPages<ProductFull>("products");
        public ISingleFetch<V3.Subscription> GetSubscription(Guid id) => FetchSingle<V3.Subscription>($"subscriptions/{id}");
        public IPaginatedFetch<V3.Subscription> GetSubscriptions() => FetchPages<V3.Subscription>("subscriptions");
        /// <summary>
        /// A null or empty id list adds no condition. With accountIds [1, 2] and no products, the
        /// filter is "(account/id eq 1 or account/id eq 2)".
        /// </summary>
        public Task<IPaginatedData<V3.Subscription>> GetSubscriptions(int page = 1, int size = 100, IEnumerable<int> accountIds = null, IEnumerable<Guid> productIds = null)
            => GetPage<V3.Subscription>("subscriptions", 3, page, size, null, And(AnyOf("account/id", accountIds), AnyOf("product/id", productIds)));
        public Task<List<ExchangeRate>> GetExchangeRates(Guid currencyId) => Send<List<ExchangeRate>>(HttpMethod.Get, $"currencies/{currencyId}/exchangerates");
        public Task<List<ProductPricelist>> GetProductPriceLists(Guid productId) => Send<List<ProductPricelist>>(HttpMethod.Get, $"products/{productId}/pricelists");
        /// <summary>
        /// unitId is a Guid, so it is always present in the query.
        /// </summary>
        public Task<LitePricelist> GetAccountProductPriceList(int accountId, Guid productId, Guid unitId) => Send<LitePricelist>(HttpMethod.Get, Query($"accounts/{accountId}/products/{productId}/pricelist", ("unitId", unitId)));
        /// <summary>
        /// Unlike FetchSingle and FetchPages, FetchList adds no wrapper around the Fetch&lt;T&gt;.
        /// </summary>
        public IFetch<AccountSynchronizationInfo> GetSynchronizedAccounts(int systemId) => FetchList<AccountSynchronizationInfo>($"systems/{systemId}/accounts");
        public Task<AccountSyncOptions> GetAccountSyncOptions(int accountId, int systemId) => Send<AccountSyncOptions>(HttpMethod.Get, $"accounts/{accountId}/systems/{systemId}/syncoptions");
        public Task<AccountAddress> GetAccountBillingAddress(int accountId) => Send<AccountAddress>(HttpMethod.Get, $"accounts/{accountId}/billingaddress");
        public Task<List<AccountAddress>> GetAccountAddresses(int accountId) => Send<List<AccountAddress>>(HttpMethod.Get, $"accounts/{accountId}/addresses");
        public IPaginatedFetch<AccountV3> GetAccountsV3() => FetchPages<AccountV3>("accounts");
        /// <summary>
        /// showAll is sent only as "true"; when it is false the parameter is left out rather than
        /// sent as false.
        /// </summary>
        public Task<List<PriceGroupItem>> GetPriceListGroup(int priceListId, Guid priceGroupId, bool showAll = false) => Send<List<PriceGroupItem>>(HttpMethod.Get, Query($"pricelists/{priceListId}/pricegroups/{priceGroupId}/items", ("showAll", showAll ? "true" : null)));
        public ISingleFetch<AccountV3> GetAccountV3(int id) => FetchSingle<AccountV3>($"accounts/{id}");
        public Task<AccountV3> CreateAccountV3(AccountCreate accounts) => Send<AccountV3>(HttpMethod.Post, "accounts", 3, accounts);
        public Task<AccountAddress> CreateAccountAddress(int accountId, AccountCreateAddress address) => Send<AccountAddress>(HttpMethod.Post, $"accounts/{accountId}/addresses", 3, address);
        public Task<List<AccountPricelist>> GetAccountPriceLists(int accountId) => Send<List<AccountPricelist>>(HttpMethod.Get, $"accounts/{accountId}/pricelists");
        public IFetch<ProductTypeSynchronizationInfo> GetProductTypeSynchronizationInfo(int systemId) => FetchList<ProductTypeSynchronizationInfo>($"systems/{systemId}/producttypes");
        public Task<List<PricelistItemV3>> GetPricelistItemV3(int priceListId) => Send<List<PricelistItemV3>>(HttpMethod.Get, $"pricelists/{priceListId}/items");
        public Task<IPaginatedData<OrganizationLanguage>> GetOrganizationLanguages(int page, int size = 100) => GetPage<OrganizationLanguage>("organization/languages", 3, page, size);
        public IPaginatedFetch<OrganizationLanguage> GetOrganizationLanguages() => FetchPages<OrganizationLanguage>("organization/languages");
        public IPaginatedFetch<V3.Country> GetOrganizationCountries() => FetchPages<V3.Country>("organization/countries");
        public ISingleFetch<V3.Country> GetOrganizationCountry(int countryId) => FetchSingle<V3.Country>($"organization/countries/{countryId}");
        public Task<List<CountryState>> GetOrganizationCountryStates(int countryId) => Send<List<CountryState>>(HttpMethod.Get, $"organization/countries/{countryId}/states");
        public Task<CountryState> CreateNewState(int countryId, CountryStateCreate createDto) => Send<CountryState>(HttpMethod.Post, $"organization/countries/{countryId}/states", 3, createDto);
        /// <summary>
        /// ChangeState and UpdateAccount send a JsonPatchDocument as the PATCH body, a list of
        /// operations rather than a full object.
        /// </summary>
        public Task<CountryState> ChangeState(int countryId, int stateId, JsonPatchDocument<CountryStatePatch> patchDoc) => Send<CountryState>(HttpMethod.Patch, $"organization/countries/{countryId}/states/{stateId}", 3, patchDoc);
        public IPaginatedFetch<CurrencyV3> GetOrganizationCurrencies() => FetchPages<CurrencyV3>("organization/currencies");
        public ISingleFetch<AccountOverview> GetAccountOverview(int accountId) => FetchSingle<AccountOverview>($"accounts/{accountId}/overview");
        /// <summary>
        /// unitId is always sent. Currency, AccountId and CountryId are left out when null, since a
        /// null int? boxes to null and Query skips null values. For example, currency "EUR" with no
        /// account or country gives products/{id}/externalpricing?unitId=...&amp;currency=EUR.
        /// </summary>
        public ISingleFetch<ProductPriceSimple> GetProductExternalPricing(Guid productId, Guid UnitId, string Currency, int? AccountId = null, int? CountryId = null)
            => FetchSingle<ProductPriceSimple>(Query($"products/{productId}/externalpricing", ("unitId", UnitId), ("currency", Currency), ("accountId", AccountId), ("countryId", CountryId)));
        public IPaginatedFetch<FutureAction> GetFutureActions() => FetchPages<FutureAction>("futureactions");
        public Task<FutureAction> GetFutureActionById(Guid id) => Send<FutureAction>(HttpMethod.Get, $"futureactions/{id}");
        public Task<AccountV3> UpdateAccount(int accountId, JsonPatchDocument<AccountV3> operations) => Send<AccountV3>(HttpMethod.Patch, $"accounts/{accountId}", 3, operations);
        /// <summary>
        /// Reads the new addon's id from the POST response the same way CreateSubscription does,
        /// but sent as version 3.
        /// </summary>
        public Task<Guid> AddAddonInvoiced(Guid subscriptionId, InvoicedLeaseAddon invoicedLeaseAddon) => CreateAndReadId<Guid>($"subscriptions/{subscriptionId}/addons/invoiced", 3, invoicedLeaseAddon);
        public Task<AddonExternalId> SetAddonExternalId(Guid addonId, AddonExternalId externalId) => Send<AddonExternalId>(HttpMethod.Put, $"addons/{addonId}/externalid", 3, externalId);
        public Task<List<ProductFull>> GetProductAddons(Guid id) => Send<List<ProductFull>>(HttpMethod.Get, $"products/{id}/addons");
        public Task<ProductPricing> GetProductPricing(Guid productId) => Send<ProductPricing>(HttpMethod.Get, $"products/{productId}/pricing");
        public IPaginatedFetch<Contact> GetContact() => FetchPages<Contact>("contacts");
        /// <summary>
        /// include is passed through as given; accountIds become an or-list filter, or no filter
        /// when null or empty.
        /// </summary>
        public Task<IPaginatedData<Contact>> GetContact(int page, int size = 100, IEnumerable<int> accountIds = null, string include = null) => GetPage<Contact>("contacts", 3, page, size, include, AnyOf("account/id", accountIds));
        public Task<Contact> CreateContact(ContactCreate contact) => Send<Contact>(HttpMethod.Post, "contacts", 3, contact);
        public IPaginatedFetch<Order> GetOrders() => FetchPages<Order>("orders");
        public ISingleFetch<Order> GetOrder(Guid id) => FetchSingle<Order>($"orders/{id}");
        public Task<Order> CreateOrder(OrderCreate order) => Send<Order>(HttpMethod.Post, "orders", 3, order);
        /// <summary>
        /// DeleteOrder and ExecuteOrder pass no body, so SendRequest sets no Content.
        /// </summary>
        public Task DeleteOrder(Guid id) => Send(HttpMethod.Delete, $"orders/{id}");
        public Task ExecuteOrder(Guid id) => Send(HttpMethod.Post, $"orders/{id}/execute");
        public Task<OrderExecutionStatus> GetOrderExecutionStatus(Guid id) => Send<OrderExecutionStatus>(HttpMethod.Get, $"orders/{id}/executionstatus");
        public IFetch<OrderItem> GetOrderItems(Guid orderId) => FetchList<OrderItem>($"orders/{orderId}/items");
        public ISingleFetch<OrderItem> GetOrderItem(Guid orderId, Guid itemId) => FetchSingle<OrderItem>($"orders/{orderId}/items/{itemId}");
        public Task<OrderItem> CreateOrderItem(Guid orderId, OrderItemCreate orderItem) => Send<OrderItem>(HttpMethod.Post, $"orders/{orderId}/items", 3, orderItem);
        public Task DeleteOrderItem(Guid orderId, Guid itemId) => Send(HttpMethod.Delete, $"orders/{orderId}/items/{itemId}");

        public Task<List<CustomFieldsByGroupingDto>> GetSubscriptionCustomFields(Guid subscriptionId) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Get, $"subscriptions/{subscriptionId}/customfields");
        public Task<List<CustomFieldsByGroupingDto>> SetSubscriptionCustomFields(Guid subscriptionId, IEnumerable<CustomFieldValueSave> values) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Put, $"subscriptions/{subscriptionId}/customfields", 3, values);
        public Task<List<CustomFieldsByGroupingDto>> GetProductCustomFields(Guid productId) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Get, $"products/{productId}/customfields");
        public Task<List<CustomFieldsByGroupingDto>> SetProductCustomFields(Guid productId, IEnumerable<CustomFieldValueSave> values) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Put, $"products/{productId}/customfields", 3, values);
        public IPaginatedFetch<ProductBillingFrequencyOption> GetProductBillingFrequencyOptions(Guid productId) => FetchPages<ProductBillingFrequencyOption>($"products/{productId}/billingfrequencyoptions");
        public IPaginatedFetch<SubscriptionCustomField> GetSetupSubscriptionCustomFields() => FetchPages<SubscriptionCustomField>("setup/subscriptions/customfields");
        public IPaginatedFetch<ApplicationInstanceProduct> GetSynchronizationProducts(int systemId) => FetchPages<ApplicationInstanceProduct>($"systems/{systemId}/products");
        /// <summary>
        /// These overloads take raw include, filter and orderBy strings from the caller; Query
        /// escapes each one and leaves it out when null.
        /// </summary>
        public Task<IPaginatedData<AccountV3>> GetAccountsV3(int pageIndex, int pageSize, string include, string filter, string orderBy = null) => GetPage<AccountV3>("accounts", 3, pageIndex, pageSize, include, filter, orderBy);

        public ISingleFetch<AccountV3> GetAccountV3(int accountId, string include) => FetchSingle<AccountV3>(Query($"accounts/{accountId}", ("include", include)));
        public Task<IPaginatedData<TaxAuthority>> GetTaxAuthorities(int pageIndex, int pageSize, string filter, string orderBy = null) => GetPage<TaxAuthority>("taxauthorities", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<PaymentMethodV3>> GetPaymentMethodsV3(int pageIndex, int pageSize, string filter, string orderBy = null) => GetPage<PaymentMethodV3>("paymentmethods", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<IndustryV3>> GetOrganizationIndustries(int pageIndex, int pageSize, string filter, string orderBy = null) => GetPage<IndustryV3>("organization/industries", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<LeadSource>> GetOrganizationLeadSources(int pageIndex, int pageSize, string filter, string orderBy = null) => GetPage<LeadSource>("organization/leadsources", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<ContactV3>> GetContacts(int pageIndex, int pageSize, string include, string filter, string orderBy) => GetPage<ContactV3>("contacts", 3, pageIndex, pageSize, include, filter, orderBy);
        public ISingleFetch<ContactV3> GetContact(int contactId, string include) => FetchSingle<ContactV3>(Query($"contacts/{contactId}", ("include", include)));
        public Task<List<CustomFieldsByGroupingDto>> GetContactCustomFields(int contactId) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Get, $"contacts/{contactId}/customfields");
        public ISingleFetch<Order> GetOrderV3(Guid orderId, string include) => FetchSingle<Order>(Query($"orders/{orderId}", ("include", include)));
        public ISingleFetch<Asset> GetAsset(Guid assetId, string include) => FetchSingle<Asset>(Query($"assets/{assetId}", ("include", include)));
        public Task<IPaginatedData<Asset>> GetAssets(int pageIndex, int pageSize, string include, string filter, string orderBy) => GetPage<Asset>("assets", 3, pageIndex, pageSize, include, filter, orderBy);
        public Task<List<Characteristics>> GetAssetCharacteristics(Guid assetId, string include) => Send<List<Characteristics>>(HttpMethod.Get, Query($"assets/{assetId}/characteristics", ("include", include)));
        public Task<List<CustomFieldsByGroupingDto>> GetAssetCustomFields(Guid assetId) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Get, $"assets/{assetId}/customfields");
        /// <summary>
        /// When transactionCurrency is true the path already carries "?transactionCurrency=true",
        /// so Query in GetPage adds paging after "&amp;":
        /// invoices?transactionCurrency=true&amp;page=1&amp;size=100.
        /// </summary>
        public Task<IPaginatedData<Invoice>> GetInvoices(int pageIndex, int pageSize, string include, string filter, string orderBy, bool transactionCurrency)
            => GetPage<Invoice>(Query("invoices", ("transactionCurrency", transactionCurrency ? "true" : null)), 3, pageIndex, pageSize, include, filter, orderBy);
        public ISingleFetch<Invoice> GetInvoice(Guid invoiceId, string include, bool transactionCurrency) => FetchSingle<Invoice>(Query($"invoices/{invoiceId}", ("include", include), ("transactionCurrency", transactionCurrency ? "true" : null)));
        public Task<List<InvoiceItem>> GetInvoiceItems(Guid invoiceId, bool analysis, bool transactionCurrency)
            => Send<List<InvoiceItem>>(HttpMethod.Get, Query($"invoices/{invoiceId}/items", ("analysis", analysis ? "true" : null), ("transactionCurrency", transactionCurrency ? "true" : null)));
        public Task<List<CustomFieldsByGroupingDto>> GetInvoiceCustomFields(Guid invoiceId) => Send<List<CustomFieldsByGroupingDto>>(HttpMethod.Get, $"invoices/{invoiceId}/customfields");
        /// <summary>
        /// A POST with no body; the Invoice in the response body is read and returned.
        /// </summary>
        public Task<Invoice> CancelInvoice(Guid invoiceId) => Send<Invoice>(HttpMethod.Post, $"invoices/{invoiceId}/cancel");
        public ISingleFetch<OrganizationInfo> GetOrganizationInfoV3() => FetchSingle<OrganizationInfo>("organization");
        public Task<IPaginatedData<TaxV3>> GetOrganizationTaxes(int pageIndex, int pageSize, string include, string filter, string orderBy) => GetPage<TaxV3>("organization/taxes", 3, pageIndex, pageSize, include, filter, orderBy);
        public Task<List<TaxRuleV3>> GetOrganizationTaxRules(int taxId) => Send<List<TaxRuleV3>>(HttpMethod.Get, $"organization/taxes/{taxId}/taxrules");
        public Task<List<UnitV3>> GetOrganizationUnits(int unitGroupId) => Send<List<UnitV3>>(HttpMethod.Get, $"organization/unitgroups/{unitGroupId}/units");
        public Task<IPaginatedData<InvoiceType2>> GetOrganizationInvoiceTypes(int pageIndex, int pageSize, string filter, string orderBy) => GetPage<InvoiceType2>("organization/invoicetypes", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<InvoiceStatus2>> GetOrganizationInvoiceStatuses(int pageIndex, int pageSize, string filter, string orderBy) => GetPage<InvoiceStatus2>("organization/invoicestatuses", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<SystemCountry>> GetSystemValueCountries(int pageIndex, int pageSize, string include, string filter, string orderBy = null) => GetPage<SystemCountry>("systemvalues/countries", 3, pageIndex, pageSize, include, filter, orderBy);
        public Task<List<SystemCountryState>> GetSystemValueCountryStates(int countryId) => Send<List<SystemCountryState>>(HttpMethod.Get, $"systemvalues/countries/{countryId}/states");
        public Task<IPaginatedData<UsageLegacy>> GetSubscriptionsAzureUsage(Guid subscriptionId, int pageIndex, int pageSize) => GetPage<UsageLegacy>($"subscriptions/{subscriptionId}/azure/usage", 3, pageIndex, pageSize);
        public ISingleFetch<UsagesByMeter> GetSubscriptionsAzurePlanByMeterUsage(Guid subscriptionId) => FetchSingle<UsagesByMeter>($"subscriptions/{subscriptionId}/azureplan/usage/bymeter");
        public ISingleFetch<UsagesByResource> GetSubscriptionsAzurePlanByResourceUsage(Guid subscriptionId) => FetchSingle<UsagesByResource>($"subscriptions/{subscriptionId}/azureplan/usage/byresource");
        public Task<List<SubscriptionAddon>> GetSubscriptionAddons(Guid subscriptionId) => Send<List<SubscriptionAddon>>(HttpMethod.Get, $"subscriptions/{subscriptionId}/addons");
        /// <summary>
        /// Same path as the other V3 GetSubscriptions overload, but it takes caller-built include,
        /// filter and orderBy strings instead of id lists.
        /// </summary>
        public Task<IPaginatedData<V3.Subscription>> GetSubscriptions(int pageIndex, int pageSize, string include, string filter, string orderBy = null) => GetPage<V3.Subscription>("subscriptions", 3, pageIndex, pageSize, include, filter, orderBy);
        public Task<IPaginatedData<CurrencyV3>> GetOrganizationCurrencies(int pageIndex, int pageSize, string filter, string orderBy) => GetPage<CurrencyV3>("organization/currencies", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<OrganizationLanguage>> GetOrganizationLanguages(int pageIndex, int pageSize, string filter, string orderBy) => GetPage<OrganizationLanguage>("organization/languages", 3, pageIndex, pageSize, null, filter, orderBy);
        public Task<IPaginatedData<Order>> GetOrders(int pageIndex, int pageSize, string include, string filter, string orderBy) => GetPage<Order>("orders", 3, pageIndex, pageSize, include, filter, orderBy);
        public Task<List<OrderItem>> GetOrderItems(Guid orderId, string include) => Send<List<OrderItem>>(HttpMethod.Get, Query($"orders/{orderId}/items", ("include", include)));
        public ISingleFetch<OrderItem> GetOrderItem(Guid orderId, Guid itemId, string include) => FetchSingle<OrderItem>(Query($"orders/{orderId}/items/{itemId}", ("include", include)));

        #region Requests
        /// <summary>
        /// These helpers only build fetch objects, giving each one this instance's HttpClient, the
        /// relative url and the version, which defaults to 3.
        /// </summary>
        private IFetch<T> FetchList<T>(string url, int version = 3) => new Fetch<T>(version, url, _httpClient);

        private ISingleFetch<T> FetchSingle<T>(string url, int version = 3) => new SingleFetch<T>(new Fetch<T>(version, url, _httpClient));

        private IPaginatedFetch<T> FetchPages<T>(string url, int version = 3) => new PaginatedFetch<T>(new Fetch<T>(version, url, _httpClient));

        /// <summary>
        /// Adds page and size plus the optional include, $filter and orderBy, dropping any that are
        /// null. It then picks the wrapper type by version: 3 reads PaginatedData3&lt;T&gt; and any
        /// other value reads PaginatedData&lt;T&gt;. The explicit cast on the second branch gives
        /// both branches the common type IPaginatedData&lt;T&gt;.
        /// </summary>
        private async Task<IPaginatedData<T>> GetPage<T>(string url, int version, int page, int size, string include = null, string filter = null, string orderBy = null)
        {
            url = Query(url, ("page", page), ("size", size), ("include", include), ("$filter", filter), ("orderBy", orderBy));
            return version == 3
                ? await Send<PaginatedData3<T>>(HttpMethod.Get, url, version)
                : (IPaginatedData<T>)await Send<PaginatedData<T>>(HttpMethod.Get, url, version);
        }

        /// <summary>
        /// Posts the body, reads the reply as a JObject and takes its id property in any casing,
        /// such as "Id" or "id". It converts that value to TId, for example an int for accounts or
        /// a Guid for subscriptions. If the reply has no id property, GetValue returns null and the
        /// conversion throws.
        /// </summary>
        private async Task<TId> CreateAndReadId<TId>(string url, int version, object body)
        {
            var created = await Send<JObject>(HttpMethod.Post, url, version, body);
            return created.GetValue("id", StringComparison.OrdinalIgnoreCase).ToObject<TId>();
        }

        /// <summary>
        /// Throws HttpRequestException for any non-success status before the body is read;
        /// otherwise it deserializes the body to T through the ReadAsJsonAsync extension. The using
        /// disposes the response only after that read has finished.
        /// </summary>
        private async Task<T> Send<T>(HttpMethod method, string url, int version = 3, object body = null)
        {
            using var response = await SendRequest(method, url, version, body);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsJsonAsync<T>();
        }

        /// <summary>
        /// Same as Send&lt;T&gt;, but for calls whose response body is not needed; only success is
        /// checked.
        /// </summary>
        private async Task Send(HttpMethod method, string url, int version = 3, object body = null)
        {
            using var response = await SendRequest(method, url, version, body);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// The request is disposed when this method returns. That does not affect the response,
        /// because SendAsync by default buffers the whole response body before it completes. A null
        /// body means no Content, as in GETs and body-less POSTs.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequest(HttpMethod method, string url, int version, object body)
        {
            using var request = new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.From(body) };
            // Only version 3 gets the header; version 2 requests are sent without it.
            if (version == 3)
                request.Headers.Add("X-Api-Version", "3");
            return await _httpClient.SendAsync(request);
        }

        /// <summary>
        /// Builds name=value pairs joined by "&amp;", skipping null values. Each value is escaped
        /// with Uri.EscapeDataString after ToString, while names are used as written, so "$filter"
        /// stays as it is. If no pairs remain the url is returned unchanged; otherwise the query
        /// goes after "?", or after "&amp;" when the url already has one. For example,
        /// Query("subscriptions/5", ("include", "addons"), ("x", null)) gives
        /// "subscriptions/5?include=addons".
        /// </summary>
        private static string Query(string url, params (string Name, object Value)[] parameters)
        {
            var query = string.Join("&", parameters.Where(p => p.Value != null).Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value.ToString())));
            return query.Length == 0 ? url : url + (url.Contains('?') ? "&" : "?") + query;
        }

        /// <summary>
        /// For example, And("a eq 1", null, "b eq 2") gives "a eq 1 and b eq 2"; when all parts are
        /// null the result is null, so the caller sends no $filter.
        /// </summary>
        private static string And(params string[] conditions) => Join(" and ", conditions);

        /// <summary>
        /// Null parts are dropped before joining, and an empty result is null rather than an empty
        /// string, which lets Query leave the parameter out.
        /// </summary>
        private static string Join(string separator, params string[] parts)
        {
            var given = parts.Where(p => p != null).ToList();
            return given.Count == 0 ? null : string.Join(separator, given);
        }

        /// <summary>
        /// A null or empty value list gives null; otherwise the result is one parenthesized
        /// or-list, with each value formatted by ToString. For example, AnyOf("product/id", [g1])
        /// gives "(product/id eq g1)".
        /// </summary>
        private static string AnyOf<TValue>(string field, IEnumerable<TValue> values)
        {
            return values?.Any() == true ? "(" + string.Join(" or ", values.Select(v => $"{field} eq {v}")) + ")" : null;
        }
        #endregion Requests
    }
}

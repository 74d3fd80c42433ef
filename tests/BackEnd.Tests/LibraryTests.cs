/*
 * Runs the client library end to end against the HTTP server that _standIn hosts at BaseUri. Most
 * tests go through the IBssClient made by BssClientProvider; others build a BssClient, the system
 * client or a PaginatedFetch directly. Each test writes through the API and reads the result back,
 * so assertions check server state rather than local objects. Some tests depend on seeded data
 * under _standIn.Seed, such as the first store product or order.
 */
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Logging.Abstractions;
using Syvivio.Platform.Api.Client;
using Syvivio.Platform.Api.Client.Handlers;
using Syvivio.Platform.Api.Client.Models.Api;
using Syvivio.Platform.Api.Client.Models.Api.System;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using Xunit;
using V3 = Syvivio.Platform.Api.Client.Models.Api.V3;

/// <summary>
/// The library's jobs through BssClientProvider, BssClient and BssSystemClient against the stand-in.
/// </summary>
[Collection("stand-in")]
public sealed class LibraryTests : IDisposable
{
    private readonly StandIn _standIn;
    private readonly BssClientProvider _provider;
    private readonly Syvivio.Platform.Api.Client.Abstractions.IBssClient _client;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own provider and client,
    /// and Dispose releases them afterwards.
    /// </summary>
    public LibraryTests(StandIn standIn)
    {
        _standIn = standIn;
        _provider = standIn.CreateProvider();
        _client = _provider.CreateBssClient();
    }

    /// <summary>
    /// Drains an async stream into a list so that fetched or paged results can be counted and
    /// compared.
    /// </summary>
    private static async Task<List<T>> All<T>(IAsyncEnumerable<T> items)
    {
        var list = new List<T>();
        await foreach (var item in items)
            list.Add(item);
        return list;
    }

    [Fact]
    public async Task Connects_with_the_password_grant_or_a_bearer_token()
    {
        // The provider's client and a BssClient built from the apiToken credential both pass
        // Verify. A made-up token makes Verify throw HttpRequestException.
        await _client.Verify();
        using var bearer = new BssClient(_standIn.Credential("apiToken"), _standIn.BaseUri, NullLogger.Instance);
        await bearer.Verify();
        using var wrongToken = new BssClient("not-a-token", _standIn.BaseUri, NullLogger.Instance);
        await Assert.ThrowsAsync<HttpRequestException>(() => wrongToken.Verify());
    }

    [Fact]
    public async Task Accounts_are_created_read_patched_and_get_addresses()
    {
        // Custom field id 1 with value South is read back only with Include(CustomFields), inside
        // a group field named Region.
        var created = await _client.CreateAccountV3(new AccountCreate { Name = "Umbrella", CreditLimit = 500, Taxable = true, BillToAccountId = 1, TaxAuthorityId = 1,
            CustomFields = [new CustomFieldValueSave { Id = 1, Value = "South" }] });
        var read = await _client.GetAccountV3(created.Id).Include(a => a.CustomFields).SingleAsync();
        Assert.Equal("Umbrella", read.Name);
        Assert.Equal(1, read.BillToAccount.Id);
        var region = read.CustomFields.Single().GroupFields.Single();
        Assert.Equal(("Region", "South"), (region.Name, region.Values.Single().Value));

        // V2 reads the account that V3 wrote, in its own names, and filters on them
        var readV2 = await _client.GetAccount(created.Id);
        // The V2 model shows the same stored values as IsTaxable and CreditLimitAmount. Its remote
        // filter CreditLimitAmount >= 300 then finds the 500 limit.
        Assert.Equal((true, 500m), (readV2.IsTaxable, readV2.CreditLimitAmount));
        Assert.Contains(created.Id, (await All(_client.GetAccounts().WhereRemote(a => a.CreditLimitAmount >= 300))).Select(a => a.id));

        // A JSON Patch replace on Name returns the already updated account.
        var patch = new JsonPatchDocument<AccountV3>().Replace(a => a.Name, "Umbrella Corp");
        Assert.Equal("Umbrella Corp", (await _client.UpdateAccount(created.Id, patch)).Name);

        var address = await _client.CreateAccountAddress(created.Id, new AccountCreateAddress { Name = "Lab", City = "Raccoon City", CountryId = 1 });
        Assert.Contains(await _client.GetAccountAddresses(created.Id), a => a.Id == address.Id && a.City == "Raccoon City");

        // Page 1 of size 2 holds two accounts, so at least two must exist at this point.
        var page = await _client.GetAccounts(1, 2);
        Assert.Equal(2, page.data.Count);
    }

    [Fact]
    public async Task Subscriptions_are_listed_suspended_and_changed()
    {
        // The product id is taken from the first product in the seeded store.
        var product = Guid.Parse(_standIn.Seed["store"]!["products"]![0]!["id"]!.ToString());
        var createdV2 = await _client.CreateSubscription(new CreateSubscriptionRequest { name = "V2", unit = "License", quantity = 1, productId = product, account = new AccountDto { id = 1 } });
        // The V2 request's unit text License is read back through the V3 model as Unit.Name.
        Assert.Equal("License", (await _client.GetSubscription(createdV2).SingleAsync()).Unit.Name);

        // The filter here is passed as a raw OData string rather than built from an expression.
        var subscription = (await _client.GetSubscriptions(1, 10, null, "account/id eq 1")).data.First();
        await _client.AddAddonToSubscription(new AddAddonToSubscriptionRequest { subscriptionId = subscription.Id, productId = product, quantity = 3 });
        // An addon added with quantity 3 appears both in the addon list and in the addons of
        // GetSubscription(id, true).
        Assert.Contains(await _client.GetSubscriptionAddons(subscription.Id), a => a.Product?.Id == product && a.Quantity == 3);
        Assert.Contains((await _client.GetSubscription(subscription.Id, true)).addons, a => a.Product?.Id == product);
        // After suspension the status reads Suspended. The following quantity change is still
        // applied to that suspended subscription.
        var response = await _client.SuspendSubscription(subscription.Id, new SubscriptionActionRequest { comments = "test" });
        Assert.True(response.Succeed);
        Assert.Equal(SubscriptionStatus.Suspended, (await _client.GetSubscription(subscription.Id).SingleAsync()).Status);

        await _client.ChangeQuantitySubscription(subscription.Id, new ChangeQuantityRequest { quantity = 12 });
        Assert.Equal(12, (await _client.GetSubscription(subscription.Id).SingleAsync()).Quantity);
    }

    [Fact]
    public async Task Products_and_their_pricing()
    {
        var products = await _client.GetProducts(1, 10);
        var product = products.data.First();
        Assert.Equal(product.name, (await _client.GetProductV3(product.id).SingleAsync()).name);
        Assert.NotNull(await _client.GetProductPricing(product.id));
    }

    [Fact]
    public async Task Orders_are_created_executed_and_deleted()
    {
        var order = await _client.CreateOrder(new OrderCreate { Name = "Test order", AccountId = 1 });
        // Executing an order completes it. Deleting it a second time makes DeleteOrder throw
        // HttpRequestException.
        await _client.ExecuteOrder(order.Id);
        Assert.Equal(OrderStatusType.Completed, (await _client.GetOrderExecutionStatus(order.Id)).Status);
        await _client.DeleteOrder(order.Id);
        await Assert.ThrowsAsync<HttpRequestException>(() => _client.DeleteOrder(order.Id));

        // The first seeded order must have exactly one item, whose characteristics hold one group
        // named Licensing.
        var seeded = Guid.Parse(_standIn.Seed["store"]!["orders"]![0]!["id"]!.ToString());
        var groups = (await All(_client.GetOrderItems(seeded))).Single().Characteristics.Groups;
        Assert.Equal("Licensing", groups.Single().Name);
    }

    [Fact]
    public async Task Invoices_are_listed_and_cancelled()
    {
        // The first invoice on page 1 must have items, and cancelling it returns the status name
        // Cancelled.
        var invoice = (await _client.GetInvoices(1, 10, null, null, null, false)).data.First();
        Assert.NotEmpty(await _client.GetInvoiceItems(invoice.Id, false, false));
        Assert.Equal("Cancelled", (await _client.CancelInvoice(invoice.Id)).Status.Name);
    }

    [Fact]
    public async Task Contacts_are_created_and_read()
    {
        // A contact created for account 2 reads back with its last name. GetAssets page 1 of size
        // 10 must not be empty.
        var contact = await _client.CreateContact(new ContactCreate { AccountId = 2, FirstName = "Ada", LastName = "Lovelace" });
        Assert.Equal("Lovelace", (await _client.GetContact(contact.Id, null).SingleAsync()).LastName);
        Assert.NotEmpty((await _client.GetAssets(1, 10, null, null, null)).data);
    }

    [Fact]
    public async Task Organization_states_are_created_and_patched()
    {
        Assert.NotNull(await _client.GetOrganizationInfoV3().SingleAsync());
        // A state created for country 1 under the name Texs is patched to Texas and then found in
        // that country's list.
        var state = await _client.CreateNewState(1, new CountryStateCreate { Name = "Texs", Code = "TX" });
        var patch = new JsonPatchDocument<CountryStatePatch>().Replace(s => s.Name, "Texas");
        Assert.Equal("Texas", (await _client.ChangeState(1, state.Id, patch)).Name);
        Assert.Contains(await _client.GetOrganizationCountryStates(1), s => s.Name == "Texas");
        // The tax authority filter is a raw OData string and must match exactly one entry on page
        // 1 of size 1.
        Assert.Equal("Internal Revenue Service", (await _client.GetTaxAuthorities(1, 1, "code eq 'IRS'")).data.Single().Name);
    }

    [Fact]
    public async Task Synchronization_of_accounts_and_products()
    {
        // Both synchronization lists for the argument 1 must return at least one item.
        Assert.NotEmpty(await All(_client.GetSynchronizedAccounts(1)));
        Assert.NotEmpty(await All(_client.GetSynchronizationProducts(1)));
    }

    [Fact]
    public async Task Remote_queries_send_the_filter_and_the_include()
    {
        // CustomFields comes back only when Include asks for it, so the include reaches the
        // server. Calling Include on Name throws InvalidOperationException right away, before any
        // enumeration.
        var acme = await All(_client.GetAccountsV3().WhereRemote(a => a.Name == "Acme Corporation").Include(a => a.CustomFields));
        Assert.NotNull(acme.Single().CustomFields);
        Assert.Null((await All(_client.GetAccountsV3().WhereRemote(a => a.Name == "Acme Corporation"))).Single().CustomFields);
        Assert.Throws<InvalidOperationException>(() => _client.GetAccountsV3().Include(a => a.Name));

        // An enum filter finds the account created with that NoteType.
        var created = await _client.CreateAccountV3(new AccountCreate { Name = "Due notes", NoteType = NoteType.DisplayOnDueInvoices });
        Assert.Contains(created.Id, (await All(_client.GetAccountsV3().WhereRemote(a => a.NoteType == NoteType.DisplayOnDueInvoices))).Select(a => a.Id));
    }

    [Fact]
    public async Task System_client_sets_the_trial_end_and_executes_orders()
    {
        // The system client comes from the same provider. The returned DateTimeOffset's Date must
        // equal the DateTime sent, and skipping provisioning still leaves the order Completed.
        var system = _provider.CreateBssSystemClient();
        var subscription = (await _client.GetSubscriptions(1, 10, null, null)).data.First();
        var end = await system.UpdateTrialSubscriptionEndDate(subscription.Id, new SubscriptionEndDatePatchDto { EndDate = new DateTime(2030, 1, 31) });
        Assert.Equal(new DateTime(2030, 1, 31), end.Date);
        var order = await _client.CreateOrder(new OrderCreate { Name = "Skip provisioning", AccountId = 1 });
        await system.OrderExecuteSkipProvisioning(order.Id);
        Assert.Equal(OrderStatusType.Completed, (await _client.GetOrderExecutionStatus(order.Id)).Status);
    }

    [Fact]
    public async Task Paginated_fetch_walks_every_page()
    {
        // PaginatedFetch is driven directly over a raw HttpClient with version 3 and page size 2.
        // The walked ids must equal, in order, the ids of one 100-item page; five accounts, for
        // example, take three requests of 2, 2 and 1.
        var http = new HttpClient(new BearerTokenBssClientHandler(_standIn.Credential("apiToken"), NullLogger.Instance, 1)) { BaseAddress = _standIn.BaseUri };
        var walked = await All(new PaginatedFetch<AccountV3>(new Fetch<AccountV3>(3, "accounts", http), 2));
        var all = (await _client.GetAccountsV3(1, 100, null, null)).data;
        Assert.True(all.Count > 2);
        Assert.Equal(all.Select(a => a.Id), walked.Select(a => a.Id));
    }

    [Fact]
    public async Task Sign_in_fails_with_a_wrong_password()
    {
        // A client signing in with a wrong password gets HttpRequestException with status 401
        // Unauthorized.
        using var client = _standIn.CreateClient("wrong");
        var error = await Assert.ThrowsAsync<HttpRequestException>(() => client.Verify());
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, error.StatusCode);
    }

    [Fact]
    public async Task Signs_in_again_once_the_token_expired()
    {
        // A separate server issues tokens that live 1 second. After a 1.5-second wait the second
        // Verify must still succeed, so the client has to sign in again.
        using var shortLived = new StandIn(new Dictionary<string, string> { { "TokenLifetimeSeconds", "1" } });
        using var client = shortLived.CreateClient();
        await client.Verify();
        await Task.Delay(1500);
        await client.Verify();
    }

    /// <summary>
    /// Disposes the provider created in the constructor.
    /// </summary>
    public void Dispose() => _provider.Dispose();
}

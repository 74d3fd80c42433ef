using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The module's jobs, run through the built module imported into a PowerShell runspace.
/// </summary>
[Collection("stand-in")]
public sealed class ModuleTests : IDisposable
{
    private readonly StandIn _standIn;
    private readonly PowerShell _shell = PowerShell.Create(InitialSessionState.CreateDefault2());
    private readonly string _folder = Directory.CreateTempSubdirectory("module-tests").FullName;

    public ModuleTests(StandIn standIn)
    {
        _standIn = standIn;
#if DEBUG
        var configuration = "Debug";
#else
        var configuration = "Release";
#endif
        var manifest = Path.Combine(StandIn.RepoRoot, "002_PowerShell", "src", "bin", configuration, "net10.0", "syvivio.Platform.API.SDK.PowerShell.psd1");
        // Read-Host answers the prompts of Set-IwcProfile as a user would
        Run($"Set-Location '{_folder}'; Import-Module '{manifest}'; " +
            "$answers = @{ 'Password' = '" + standIn.Credential("password") + "'; 'Client Secret' = '" + standIn.Credential("clientSecret") + "' }; " +
            "function Read-Host { param([Parameter(Position = 0)] $Prompt, [switch] $AsSecureString) ConvertTo-SecureString $answers[$Prompt] -AsPlainText -Force }");
    }

    private Collection<PSObject> Run(string script)
    {
        _shell.Commands.Clear();
        _shell.Streams.Error.Clear();
        var output = _shell.AddScript(script).Invoke();
        Assert.False(_shell.HadErrors, string.Join("\n", _shell.Streams.Error));
        return output;
    }

    private void UseProfile(string password = null)
    {
        Run($"Set-IwcProfile -Name local -Username '{_standIn.Credential("username")}' -ClientKey '{_standIn.Credential("clientKey")}' -BaseURL '{_standIn.BaseUri}'");
        if (password != null)
            Run($"$answers['Password'] = '{password}'");
        Run("Use-IwcProfile local");
    }

    // Objects that the cmdlets write as one collection, unrolled
    private List<PSObject> Items(string script) => Run($"{script} | ForEach-Object {{ $_ }}").ToList();

    [Fact]
    public void Set_IwcProfile_writes_the_profile_with_secrets_read_at_the_prompt()
    {
        var output = Run($"Set-IwcProfile -Name local -Path '{_folder}' -Username user -ClientKey key -BaseURL http://bss.test/");
        Assert.Equal($"File 'local.json' created at: {_folder}", output.Single().ToString());
        var profile = JObject.Parse(File.ReadAllText(Path.Combine(_folder, "local.json")));
        Assert.Equal(new[] { "Version", "Username", "Password", "ClientKey", "ClientSecret", "BaseURL" }, profile.Properties().Select(p => p.Name));
        Assert.Equal("user", profile["Username"]!.ToString());
        Assert.NotEqual(_standIn.Credential("password"), profile["Password"]!.ToString());
        Assert.Equal(Run($"'{_standIn.Credential("password")}' | ConvertTo-SecureString -AsPlainText -Force | ConvertFrom-SecureString").Single().ToString(), profile["Password"]!.ToString());
    }

    [Fact]
    public void Use_IwcProfile_chooses_the_profile_that_the_api_cmdlets_sign_in_with()
    {
        Assert.Equal("The BSS client did not initialize properly!", Run("Get-IwcAccount").Single().ToString());
        Run($"Set-IwcProfile -Name local -Username '{_standIn.Credential("username")}' -ClientKey '{_standIn.Credential("clientKey")}' -BaseURL '{_standIn.BaseUri}'");
        Assert.Equal($"Using configuration: {_folder}/local.json", Run("Use-IwcProfile local").Single().ToString());
        Assert.NotEmpty(Items("Get-IwcAccount"));
    }

    [Fact]
    public void Get_IwcAccount_pages_filters_orders_and_includes()
    {
        UseProfile();
        var page = Items("Get-IwcAccount -PageIndex 2 -PageSize 2 -OrderBy 'name desc'");
        var all = Items("Get-IwcAccount -PageSize 100 -OrderBy 'name desc'");
        Assert.Equal(2, page.Count);
        Assert.Equal(all.Skip(2).Take(2).Select(a => a.Properties["name"].Value), page.Select(a => a.Properties["name"].Value));

        var acme = Items("Get-IwcAccount -Filter \"name eq 'Acme Corporation'\" -Include customfields").Single();
        Assert.Equal(1L, acme.Properties["id"].Value);
        Assert.NotNull(acme.Properties["customFields"].Value);
        Assert.Null(Items("Get-IwcAccount -Filter \"name eq 'Acme Corporation'\"").Single().Properties["customFields"].Value);
        Assert.Equal("Accounts response was null", Run("Get-IwcAccount -Filter \"name eq 'Nobody'\"").Single().ToString());
    }

    [Fact]
    public void Get_IwcAccountById_reads_one_account_with_include()
    {
        UseProfile();
        var account = Items("Get-IwcAccountById 1 -Include billingAddress").Single();
        Assert.Equal("Acme Corporation", account.Properties["name"].Value);
        Assert.NotNull(account.Properties["billingAddress"].Value);
        Assert.Equal("Account response was null.", Run("Get-IwcAccountById 999").Single().ToString());
    }

    [Fact]
    public void New_EvvimexAccount_creates_from_parameters_with_lookups_address_and_custom_fields()
    {
        UseProfile();
        var id = Run("New-EvvimexAccount -Name 'Globex' -EnableOrdering true -SeparateInvoicesEnabled false -IsTaxable true -CreditLimit 500 " +
            "-AutoInvoiceNotificationEnabled true -NoteType 2 -EnableReselling false -IsBilling true -BillToAccount 'Acme Corporation' " +
            "-PaymentMethod 'Bank Transfer' -TaxAuthority 'Internal Revenue Service' -Industry Retail -LeadSource Referral " +
            "-ProrateBillingEnabled true -ProrateBillingDate Day5 -PartialChargesInvoicing OnOrderDay " +
            "-CountryId 1 -StateId 2 -AddressName Office -Address1 'Main St 1' -Address2 'Suite 9' -City Columbus -PostCode 43004 -CustomFields '1=blue','2=a=b'").Single();
        var account = _standIn.Stored("accounts", id.BaseObject);
        Assert.Equal(1, (int)account["billToAccountId"]!);
        Assert.Equal(2, (int)account["industryId"]!);
        Assert.Equal(2, (int)account["leadSourceId"]!);
        Assert.Equal(1, (int)account["taxAuthorityId"]!);
        Assert.Equal(_standIn.Seed["store"]!["paymentmethods"]![0]!["id"]!.ToString(), account["paymentMethodId"]!.ToString());
        Assert.Equal("DisplayOnDueInvoices", account["noteType"]!.ToString());
        Assert.Equal("Day5", account["prorateBilling"]!["day"]!.ToString());
        Assert.Equal("Main St 1", account["billingAddress"]!["address"]!.ToString());
        Assert.Equal("Suite 9", account["billingAddress"]!["address2"]!.ToString());
        Assert.Equal(2, (int)account["billingAddress"]!["stateId"]!);
        Assert.Equal(new[] { "Region=blue", "Vendor=a=b" }, Run($"(Get-IwcAccountById {id} -Include customfields).CustomFields.GroupFields | " +
            "ForEach-Object { \"$($_.Name)=$($_.Values.Value)\" }").Select(o => o.ToString()));
    }

    [Fact]
    public void New_EvvimexAccount_creates_from_a_json_body()
    {
        UseProfile();
        var id = Run("New-EvvimexAccount -Body '{\"name\": \"Initech\", \"creditLimit\": 10, \"orderingEnabled\": true}'").Single();
        Assert.Equal("Initech", _standIn.Stored("accounts", id.BaseObject)["name"]!.ToString());
    }

    [Fact]
    public void New_EvvimexAccount_says_which_names_it_did_not_find_and_which_prorate_values_are_missing()
    {
        UseProfile();
        var output = Run("New-EvvimexAccount -Name 'Hooli' -EnableOrdering true -SeparateInvoicesEnabled false -IsTaxable true -CreditLimit 1 " +
            "-AutoInvoiceNotificationEnabled true -NoteType 1 -EnableReselling false -IsBilling true -BillToAccount Nobody -PaymentMethod Nothing " +
            "-TaxAuthority Nobody -Industry Nothing -LeadSource Nowhere -ProrateBillingEnabled true -ProrateBillingDate Day5").Select(o => o.ToString()).ToList();
        Assert.Equal(new[] { "BillToAccountId not found.",
            "While 'ProrateBillingEnabled' was set to true, you did not provide a value for the 'PartialChargesInvoicing' parameter.",
            "PaymentMethod not found.", "TaxAuthority not found.", "Industry not found.", "Lead source not found." }, output.Take(6));
        var account = _standIn.Stored("accounts", int.Parse(output[6]));
        Assert.Null(account["billToAccountId"]?.ToObject<int?>());
        Assert.Null(account["prorateBilling"]?.ToObject<object>());

        Assert.Equal("While 'ProrateBillingEnabled' was set to true, you did not provide a value for the 'ProrateBillingDate' parameter.",
            Run("New-EvvimexAccount -Name 'Hooli 2' -EnableOrdering true -SeparateInvoicesEnabled false -IsTaxable true -CreditLimit 1 " +
                "-AutoInvoiceNotificationEnabled true -NoteType 1 -EnableReselling false -IsBilling true -ProrateBillingEnabled true -PartialChargesInvoicing OnBillingDay").First().ToString());
    }

    [Fact]
    public void Get_EvvimexCommand_lists_the_commands_by_verb_and_noun()
    {
        string Names(string script) => string.Join(",", Run($"{script} | Out-String -Width 200").Single().ToString()
            .Split('\n').Select(l => l.Split(' ')[0].Trim()).Where(n => n.Contains('-') && !n.StartsWith("-")));
        Assert.Equal("Get-EvvimexCommand,Get-EvvimexToolDocumentation,Get-EvvimexVersion,Get-IwcAccount,Get-IwcAccountById,New-EvvimexAccount,Set-IwcProfile,Use-IwcProfile", Names("Get-EvvimexCommand"));
        Assert.Equal("Get-IwcAccount,Get-IwcAccountById,New-EvvimexAccount", Names("Get-EvvimexCommand -Noun Account"));
        Assert.Equal("Set-IwcProfile,Use-IwcProfile", Names("Get-EvvimexCommand -Verb Set,Use"));
        Assert.Equal("New-EvvimexAccount", Names("Get-EvvimexCommand -Verb New -Noun Account"));
    }

    [Fact]
    public void Get_EvvimexVersion_gives_the_module_version()
    {
        var version = Run("Get-EvvimexVersion | ForEach-Object { $_ }").Single();
        Assert.Equal("1.0.0", version.Properties["syvivio.Platform.API.SDK.PowerShell version"].Value.ToString());
    }

    [Fact]
    public void Get_EvvimexToolDocumentation_writes_the_full_help_of_every_command()
    {
        Assert.Equal($"File 'syvivio.Platform.API.SDK.PowerShell-1.0.0.html' created at: {_folder}/", Run("Get-EvvimexToolDocumentation").Single().ToString());
        var html = File.ReadAllText(Path.Combine(_folder, "syvivio.Platform.API.SDK.PowerShell-1.0.0.html"));
        Assert.Equal(8, html.Split("<h3 id=").Length - 1);
        Assert.Contains("New-EvvimexAccount [-Name] &lt;string&gt;", html);
        Assert.Contains("<b>PARAMETERS</b>", html);
    }

    public void Dispose()
    {
        _shell.Dispose();
        Directory.Delete(_folder, true);
    }
}

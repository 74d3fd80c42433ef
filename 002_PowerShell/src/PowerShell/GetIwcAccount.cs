/*
 * Implements a PowerShell command that fetches one page of accounts from the BSS client and writes
 * them to the pipeline as hashtables. At end of processing it opens a nested PowerShell on the
 * current runspace and builds a PSClient from that session and this cmdlet. If a BSS client
 * results, it calls the async paged account query with the paging, include, filter and order
 * parameters and blocks until it finishes. A non-empty page is converted by FormatOutput using the
 * same session; otherwise a text message is written in place of data.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Abstractions;
using Syvivio.Platform.Api.Client.Models.Api;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using syvivio.Platform.API.SDK.PowerShell.Common;
using syvivio.Platform.API.SDK.PowerShell.Utilities;


namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Accounts;

[Cmdlet("Get", "IwcAccount", HelpUri = "https://api.cloudvendor.example/powershell/#Get-IwcAccount")]
[OutputType(typeof(AccountV3[]))]
public class GetAccount : PSCmdlet
{
    /// <summary>
    /// ValidateSet allows only these three values, so asking for both sections means passing the
    /// exact string "customfields,billingAddress".
    /// </summary>
    [Parameter(
        HelpMessage = "Supports: customfields, billingAddress.",
        Mandatory = false,
        Position = 2
    ),
    ValidateSet("customfields", "billingAddress", "customfields,billingAddress")]
    public string? Include { get; set; }

    /// <summary>
    /// Filter and OrderBy are passed unchanged to GetAccountsV3; null is passed through when they
    /// are omitted.
    /// </summary>
    [Parameter(
        HelpMessage = "A function that must evaluate to true for an account to be returned.",
        Mandatory = false,
        Position = 3
    )]
    public string? Filter { get; set; }

    [Parameter(
        HelpMessage = "Determines which values are used to sort a collection of accounts.",
        Mandatory = false,
        Position = 4
    )]
    public string? OrderBy { get; set; }

    protected override void EndProcessing()
    {
        using System.Management.Automation.PowerShell currentSession = System.Management.Automation.PowerShell.Create(RunspaceMode.CurrentRunspace);
        PSClient psClient = new PSClient(currentSession, this);

        if (psClient.bssClient != null)
        {
            IBssClient bssClient = psClient.bssClient;
            IPaginatedData<AccountV3>? accounts = null;

            // Wait blocks the cmdlet thread until the query completes, and the page reaches this
            // method only through the captured accounts variable.
            Task.Run(async () =>
            {
                accounts = await bssClient.GetAccountsV3(PageIndex, PageSize, Include, Filter, OrderBy);
            }).Wait();

            // A null response and an empty page both fall through to the same text message, so
            // zero matches yields a string rather than an empty array.
            if (accounts != null && accounts.data.Count > 0)
            {
                AccountV3[] accountArray = accounts.data.ToArray();

                // Output accounts as hashtables
                WriteObject(FormatOutput.ReplaceObjectsWithHashtables(currentSession, accountArray));
                return;
            }

            WriteObject("Accounts response was null");
            return;
        }

        WriteObject("The BSS client did not initialize properly!");
    }

    /// <summary>
    /// With no paging arguments the query asks for index 1 with size 10; positions 0 and 1 put
    /// these ahead of Include and Filter positionally.
    /// </summary>
    [Parameter(
        HelpMessage = "Default value : 1",
        Mandatory = false,
        Position = 0
    ),
    Alias("index")]
    public int PageIndex { get; set; } = 1;

    [Parameter(
        HelpMessage = "Default value : 10",
        Mandatory = false,
        Position = 1
    ),
    Alias("size")]
    public int PageSize { get; set; } = 10;
}

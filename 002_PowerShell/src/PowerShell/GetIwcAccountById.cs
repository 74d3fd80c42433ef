/*
 * Implements a PowerShell command that fetches a single account by its numeric ID, optionally with
 * extra sections, and writes it as one hashtable. It opens a nested PowerShell on the current
 * runspace and builds a PSClient from it. It waits on the async call, converts the result with
 * FormatOutput and writes a text message when the client or the account is missing.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Abstractions;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using syvivio.Platform.API.SDK.PowerShell.Common;
using syvivio.Platform.API.SDK.PowerShell.Utilities;


namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Accounts;

[Cmdlet("Get", "IwcAccountById", HelpUri = "https://api.cloudvendor.example/powershell/#Get-IwcAccountById")]
[OutputType(typeof(AccountV3))]
public class GetAccountById : PSCmdlet
{
    /// <summary>
    /// Id is mandatory and at position 0, so Get-IwcAccountById 42 binds 42 to Id; the alias also
    /// allows -account_id 42.
    /// </summary>
    [Parameter(
        HelpMessage = "The account ID.",
        Mandatory = true,
        Position = 0
    ),
    ValidateNotNullOrEmpty,
    Alias("account_id")]
    public int Id { get; set; }

    /// <summary>
    /// Include has no Position, so it must be given by name.
    /// </summary>
    [Parameter(
        HelpMessage = "Supports: customfields, billingAddress.",
        Mandatory = false
    ),
    ValidateSet("customfields", "billingAddress", "customfields,billingAddress")]
    public string? Include { get; set; }

    protected override void EndProcessing()
    {
        using System.Management.Automation.PowerShell currentSession = System.Management.Automation.PowerShell.Create(RunspaceMode.CurrentRunspace);
        PSClient psClient = new PSClient(currentSession, this);

        if (psClient.bssClient != null)
        {
            IBssClient bssClient = psClient.bssClient;
            AccountV3? account = null;

            // SingleAsync turns the GetAccountV3 result into one AccountV3 awaited inside
            // Task.Run; Wait blocks until it has been assigned to account.
            Task.Run(async () =>
            {
                account = await bssClient.GetAccountV3(Id, Include).SingleAsync();
            }).Wait();

            // A null account produces a message string instead of a hashtable, so callers must
            // check the output type.
            if (account != null)
            {
                // Output account as hashtable
                WriteObject(FormatOutput.ReplaceObjectsWithHashtables(currentSession, account));
                return;
            }

            WriteObject("Account response was null.");
        }
        else
        {
            WriteObject("The BSS client did not initialize properly!");
        }
    }
}

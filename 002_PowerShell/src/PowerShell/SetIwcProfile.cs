/*
 * Creates a named configuration file holding API credentials and a base URL. Username, client key
 * and URL come from parameters. The password and client secret are prompted through Read-Host
 * -AsSecureString in a nested PowerShell on the current runspace and then passed through
 * ConvertFrom-SecureString. ConfigUtils builds the body and writes it to the given path or to the
 * current file-system location, and the value returned by WriteToFile goes to the pipeline. Both
 * prompt helpers share one session, so each clears its command list before adding a command.
 */
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using syvivio.Platform.API.SDK.PowerShell.Utilities;


namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Common;

[Cmdlet("Set", "IwcProfile", HelpUri = "https://api.cloudvendor.example/powershell/#Set-IwcProfile")]
public class SetProfile : PSCmdlet
{
    /// <summary>
    /// Name goes unchanged to ConfigUtils.WriteToFile as the file name, alongside the chosen
    /// directory.
    /// </summary>
    [Parameter(
        HelpMessage = "File name.",
        Mandatory = true,
        Position = 0
    ),
    ValidateNotNullOrEmpty,
    Alias("FileName")]
    public string Name { get; set; }

    [Parameter(
        HelpMessage = "Path for the configuration file. Default: Current working directory.",
        Mandatory = false
    )]
    public string? Path { get; set; }


    /// <summary>
    /// Positional binding follows the Position values in order (Name 0, Username 1, ClientKey 3,
    /// BaseURL 5), so Set-IwcProfile dev user key url fills them in that order despite the gaps.
    /// </summary>
    [Parameter(
        HelpMessage = "Application user's username under API credentials",
        Mandatory = true,
        Position = 1
    ),
    ValidateNotNullOrEmpty]
    public string Username { get; set; }

  
    [Parameter(
        HelpMessage = "Client key under API Credentials",
        Mandatory = true,
        Position = 3
    ),
    ValidateNotNullOrEmpty]
    public string ClientKey { get; set; }

 
    [Parameter(
        HelpMessage = "BSS platform base URL (e.g. http://local.bss.com)",
        Mandatory = true,
        Position = 5
    ),
    ValidateNotNullOrEmpty]
    public string BaseURL { get; set; }

    protected override void EndProcessing() 
    {
        // Create a PowerShell instance on the current runspace
        using System.Management.Automation.PowerShell currentSession = System.Management.Automation.PowerShell.Create(RunspaceMode.CurrentRunspace);

        // The password prompt always appears before the client-secret prompt.
        string password = ReadPasswordFromUser(currentSession);
        string clientSecret = ReadClientSecretFromUser(currentSession);

        // create the new config's body
        string configBody = ConfigUtils.CreateConfigBody(Username, password, ClientKey, clientSecret, BaseURL);

        string? result;

        // A supplied Path is used exactly as given, with no separator appended.
        if (Path != null) 
        {
            result = ConfigUtils.WriteToFile(Path, Name, configBody);

            // Output contents of newly created config
            WriteObject(result);
            return;
        }

        // The default directory is the current provider path plus a separator, so C:\work is
        // passed on as C:\work\.
        result = ConfigUtils.WriteToFile(SessionState.Path.CurrentFileSystemLocation.ProviderPath + System.IO.Path.DirectorySeparatorChar, Name, configBody);


        // Output contents of newly created config
        WriteObject(result);
    }

    /// <summary>
    /// Runs Read-Host with "Password" as the prompt and takes the first result's base object as a
    /// SecureString, keeping an empty SecureString if nothing came back. It then runs
    /// ConvertFrom-SecureString on that value and returns the text of the first output.
    /// </summary>
    protected string ReadPasswordFromUser(System.Management.Automation.PowerShell currentSession) {
        currentSession.AddCommand("Read-Host")
            .AddParameter("AsSecureString")
            .AddArgument("Password");
        
        Collection<PSObject> psPassword = currentSession.Invoke();

        SecureString password = new SecureString();

        if (psPassword.Count > 0)
        {
            password = psPassword[0].BaseObject as SecureString;
        }

        // Added commands stay in the session after Invoke; without this clear,
        // ConvertFrom-SecureString would be appended to the Read-Host pipeline and the prompt
        // would run again.
        currentSession.Commands.Clear();

        // convert password to normal string
        currentSession.AddCommand("ConvertFrom-SecureString")
            .AddArgument(password);

        string output = currentSession.Invoke()[0].ToString();

        return output;
    }

    /// <summary>
    /// Works like ReadPasswordFromUser but clears first, because the shared session still holds the
    /// ConvertFrom-SecureString command left by the password step.
    /// </summary>
    protected string ReadClientSecretFromUser(System.Management.Automation.PowerShell currentSession) {
        currentSession.Commands.Clear();

        currentSession.AddCommand("Read-Host")
            .AddParameter("AsSecureString")
            .AddArgument("Client Secret");

        Collection<PSObject> psClientSecret = currentSession.Invoke();

        SecureString clientSecret = new SecureString();

        if (psClientSecret.Count > 0)
        {
            clientSecret = psClientSecret[0].BaseObject as SecureString;
        }

        // Clears the Read-Host command so the next Invoke runs only the conversion.
        currentSession.Commands.Clear();

        // convert client secret to normal string
        currentSession.AddCommand("ConvertFrom-SecureString")
            .AddArgument(clientSecret);

        string output = currentSession.Invoke()[0].ToString();

        return output;
    }
}

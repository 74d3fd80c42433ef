using System;
using System.Management.Automation;


namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Common;

[Cmdlet("Use", "IwcProfile", HelpUri = "https://api.cloudvendor.example/powershell/#Use-IwcProfile")]
public class UseProfile : PSCmdlet 
{
    [Parameter(
        HelpMessage = "File name.",
        Mandatory = true,
        Position = 0
    ),
    ValidateNotNullOrEmpty,
    Alias("FileName")]
    public string Name { get; set; }

    [Parameter(
        HelpMessage = "Path to the configuration file. Default: Current working directory.",
        Mandatory = false
    )]
    public string? Path { get; set; }

    protected override void EndProcessing() 
    {
        string environmentFile;
        // EndsWith here is case-sensitive, so "dev.JSON" becomes "dev.JSON.json".
        if(!Name.EndsWith(".json"))
        {
            environmentFile = Name + ".json";
        } else 
        {
            environmentFile = Name;
        }

        // Set environment variable: ConfigName to value of Name
        SessionState.PSVariable.Set(new PSVariable("ConfigName", environmentFile, ScopedItemOptions.Private));

        // If NOT null we're using custom config path otherwise load default path
        if (Path != null)
        {
            // Set environment variable: ConfigPath to value of Path
            SessionState.PSVariable.Set(new PSVariable("ConfigPath", Path, ScopedItemOptions.Private));
        }

        else {
            // The trailing separator lets the concatenation below form a valid file path. A
            // user-supplied Path is stored as given and needs its own separator, or "C:\cfg" plus
            // "dev.json" becomes "C:\cfgdev.json".
            string currentLocation = SessionState.Path.CurrentFileSystemLocation.ProviderPath + System.IO.Path.DirectorySeparatorChar;
            // Set environment variable: ConfigPath to value of current CWD
            SessionState.PSVariable.Set(new PSVariable("ConfigPath", currentLocation, ScopedItemOptions.Private));
        }

        // This echoes the values just stored, joined exactly as they were set.
        WriteObject("Using configuration: " + SessionState.PSVariable.Get("ConfigPath").Value + SessionState.PSVariable.Get("ConfigName").Value);
    }
}

/*
 * Reports the module's name and version as an object with one property. Get-Module supplies both
 * values, and New-Object PSObject -Property turns a one-entry hashtable into an object whose
 * single property holds the version.
 */
using Microsoft.PowerShell.Commands;
using System.Collections;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Common
{
    using PowerShell = System.Management.Automation.PowerShell;

    [Cmdlet(VerbsCommon.Get, "EvvimexVersion", HelpUri = "https://docs.example/powershell/#Get-EvvimexVersion")]
    public class GetVersion : PSCmdlet
    {
        protected override void EndProcessing()
        {
            using PowerShell session = PowerShell.Create(RunspaceMode.CurrentRunspace);
            var getModuleCmdlet = new CmdletInfo("Get-Module", typeof(GetModuleCommand));
            session.Commands.Clear();
            session.AddCommand(getModuleCmdlet);
            session.AddArgument("syvivio.Platform.API.SDK.PowerShell");
            // Only loaded modules are returned, so if this module is not loaded the [0] index
            // below throws.
            Collection<PSObject> moduleCollection = session.Invoke();

            string? moduleName = moduleCollection[0].Properties["Name"].Value.ToString();
            string? moduleVersion = moduleCollection[0].Properties["Version"].Value.ToString();

            if (moduleName != null && moduleVersion != null)
            {
                var propertiesVersion = new Hashtable();
                // For example, name "Tools" and version "1.2.0" give a property named "Tools
                // version" with the value "1.2.0".
                propertiesVersion.Add(moduleName + " version", moduleVersion);

                session.Commands.Clear();
                session.AddCommand("New-Object")
                    .AddParameter("TypeName", "PSObject")
                    .AddParameter("Property", propertiesVersion);
                // The variable is reused to hold the output of New-Object.
                moduleCollection = session.Invoke();

                WriteObject(moduleCollection);
            }
            else
            {
                WriteObject("There was a problem getting the version.");
            }
        }
    }
}

/*
 * Lists the commands this module exposes in the current session as a table with two columns, name
 * and help description, and can filter the list by verb, by noun or by both. EndProcessing picks
 * one of four helper methods based on which of Verb and Noun were given. Each helper builds the
 * same Get-Command | Sort-Object | Format-Table pipeline on the PowerShell instance passed to it,
 * adds any verb or noun filters as wildcard patterns, runs the pipeline and writes the formatted
 * result. Each helper clears the instance's command list first, because the instance is shared.
 */
using Microsoft.PowerShell.Commands;
using System.Collections;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Common
{
    using PowerShell = System.Management.Automation.PowerShell;

    /// <summary>
    /// Both parameters are optional. Leaving out both lists every command of the module.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "EvvimexCommand", HelpUri = "https://docs.example/powershell/#Get-EvvimexCommand")]
    public class GetCommand : PSCmdlet
    {
        /// <summary>
        /// Each entry is matched as a substring, not as an exact verb, because the helpers wrap it
        /// in asterisks.
        /// </summary>
        [Parameter(HelpMessage = "Array of command verbs", Mandatory = false)]
        public string[] Verb { get; set; }

        /// <summary>
        /// Nouns are matched as substrings, the same way as Verb.
        /// </summary>
        [Parameter(HelpMessage = "Array of command nouns.", Mandatory = false)]
        public string[] Noun { get; set; }

        /// <summary>
        /// The work is done in EndProcessing, so it runs once per invocation rather than once per
        /// piped input object.
        /// </summary>
        protected override void EndProcessing()
        {
            // Passed to Get-Command -Module together with -ListImported, so it must equal the name
            // under which the module is imported in the session.
            string moduleName = "syvivio.Platform.API.SDK.PowerShell";
            using PowerShell session = PowerShell.Create(RunspaceMode.CurrentRunspace);
            // Adding the command by its implementing type makes the pipeline run that cmdlet class
            // directly, instead of looking the name up among the session's functions and aliases.
            var getCommandCmdlet = new CmdletInfo("Get-Command", typeof(GetCommandCommand));

            // The four conditions cover every null combination and exclude each other, so exactly
            // one helper runs. An empty array still counts as set: -Verb @() takes the verb branch
            // with no patterns.
            if (Verb == null && Noun == null)
            {
                GetAllCommands(session, getCommandCmdlet, moduleName);
            }
            if (Verb != null && Noun == null)
            {
                GetCommandsByVerb(session, getCommandCmdlet, moduleName);
            }
            if (Verb == null && Noun != null)
            {
                GetCommandsByNoun(session, getCommandCmdlet, moduleName);
            }
            if (Verb != null && Noun != null)
            {
                GetCommandsByVerbAndNoun(session, getCommandCmdlet, moduleName);
            }
        }

        /// <summary>
        /// Lists every imported command of the module with no filter.
        /// </summary>
        protected void GetAllCommands(PowerShell currentSession, CmdletInfo getCommandCmdlet, string moduleName)
        {
            // Format-Table evaluates this script once per row with $_ bound to the command object,
            // producing the plain text of its help description. A command without a description
            // gets an empty cell.
            var getHelpCommand = "Get-Help $_ | Select -ExpandProperty description | Select -ExpandProperty Text";
            // A calculated property whose Expression is the property name "Name", so the first
            // column shows the command name.
            var propertiesName = new Hashtable();
            propertiesName.Add("Expression", "Name");
            // The second column is labelled "Description" and takes its value from the script
            // block above.
            var propertiesDescription = new Hashtable();
            propertiesDescription.Add("Name", "Description");
            propertiesDescription.Add("Expression", ScriptBlock.Create(getHelpCommand));

            // Without clearing, the commands added below would be appended to whatever pipeline
            // was last built on this instance.
            currentSession.Commands.Clear();
            // The output is Format-Table formatting records, not CommandInfo objects, so it is
            // meant for display and not for reading command properties further down a pipeline.
            currentSession
                .AddCommand(getCommandCmdlet)
                .AddParameter("Module", moduleName)
                .AddParameter("ListImported")
                .AddCommand("Sort-Object")
                .AddCommand("Format-Table")
                .AddParameter("-Property", new PSObject[] { propertiesName, propertiesDescription });
            // Runs synchronously in the caller's runspace and returns all formatting records at
            // once.
            Collection<PSObject> cmdlets = currentSession.Invoke();

            // The whole collection is written as a single pipeline object, because the enumerating
            // overload of WriteObject is not used.
            WriteObject(cmdlets);
        }

        /// <summary>
        /// Only called when Verb is non-null and Noun is null, so this.Verb is not null here.
        /// </summary>
        protected void GetCommandsByVerb(PowerShell currentSession, CmdletInfo getCommandCmdlet, string moduleName)
        {
            var getHelpCommand = "Get-Help $_ | Select -ExpandProperty description | Select -ExpandProperty Text";
            var propertiesName = new Hashtable();
            propertiesName.Add("Expression", "Name");
            var propertiesDescription = new Hashtable();
            propertiesDescription.Add("Name", "Description");
            propertiesDescription.Add("Expression", ScriptBlock.Create(getHelpCommand));

            var verbsList = new List<string>();
            // Turns each verb into a wildcard pattern: "et" becomes "*et*", which matches both Get
            // and Set. A null element becomes "**" and matches every verb.
            foreach (string verbEntry in this.Verb)
            {
                verbsList.Add("*" + verbEntry + "*");
            }

            var verbsArray = verbsList.ToArray();
            currentSession.Commands.Clear();
            currentSession
                .AddCommand(getCommandCmdlet)
                .AddParameter("Module", moduleName)
                .AddParameter("ListImported")
                .AddParameter("Verb", verbsArray)
                .AddCommand("Sort-Object")
                .AddCommand("Format-Table")
                .AddParameter("-Property", new PSObject[] { propertiesName, propertiesDescription });
            Collection<PSObject> cmdlets = currentSession.Invoke();

            WriteObject(cmdlets);
        }

        /// <summary>
        /// Only called when Noun is non-null and Verb is null.
        /// </summary>
        protected void GetCommandsByNoun(PowerShell currentSession, CmdletInfo getCommandCmdlet, string moduleName)
        {
            var getHelpCommand = "Get-Help $_ | Select -ExpandProperty description | Select -ExpandProperty Text";
            var propertiesName = new Hashtable();
            propertiesName.Add("Expression", "Name");
            var propertiesDescription = new Hashtable();
            propertiesDescription.Add("Name", "Description");
            propertiesDescription.Add("Expression", ScriptBlock.Create(getHelpCommand));

            var nounList = new List<string>();
            // Builds substring patterns for nouns, for example "Acc" becomes "*Acc*".
            foreach (string nounEntry in this.Noun)
            {
                nounList.Add("*" + nounEntry + "*");
            }

            var nounArray = nounList.ToArray();
            currentSession.Commands.Clear();
            currentSession
                .AddCommand(getCommandCmdlet)
                .AddParameter("Module", moduleName)
                .AddParameter("ListImported")
                .AddParameter("Noun", nounArray)
                .AddCommand("Sort-Object")
                .AddCommand("Format-Table")
                .AddParameter("-Property", new PSObject[] { propertiesName, propertiesDescription });
            Collection<PSObject> cmdlets = currentSession.Invoke();

            WriteObject(cmdlets);
        }

        /// <summary>
        /// Get-Command lists a command only if its verb matches one of the verb patterns and its
        /// noun also matches one of the noun patterns.
        /// </summary>
        protected void GetCommandsByVerbAndNoun(PowerShell currentSession, CmdletInfo getCommandCmdlet, string moduleName)
        {
            var getHelpCommand = "Get-Help $_ | Select -ExpandProperty description | Select -ExpandProperty Text";
            var propertiesName = new Hashtable();
            propertiesName.Add("Expression", "Name");
            var propertiesDescription = new Hashtable();
            propertiesDescription.Add("Name", "Description");
            propertiesDescription.Add("Expression", ScriptBlock.Create(getHelpCommand));

            var verbsList = new List<string>();
            foreach (string verbEntry in this.Verb)
            {
                verbsList.Add("*" + verbEntry + "*");
            }
            var verbsArray = verbsList.ToArray();

            var nounList = new List<string>();
            foreach (string nounEntry in this.Noun)
            {
                nounList.Add("*" + nounEntry + "*");
            }
            var nounArray = nounList.ToArray();

            currentSession.Commands.Clear();
            currentSession
                .AddCommand(getCommandCmdlet)
                .AddParameter("Module", moduleName)
                .AddParameter("ListImported")
                .AddParameter("Verb", verbsArray)
                .AddParameter("Noun", nounArray)
                .AddCommand("Sort-Object")
                .AddCommand("Format-Table")
                .AddParameter("-Property", new PSObject[] { propertiesName, propertiesDescription });
            Collection<PSObject> cmdlets = currentSession.Invoke();

            WriteObject(cmdlets);
        }

        /// <summary>
        /// Lists all imported commands in a table grouped by noun, with one block per noun.
        /// </summary>
        protected void GetAllCommandsGroupByNoun(PowerShell currentSession, CmdletInfo getCommandCmdlet, string moduleName)
        {
            var getHelpCommand = "Get-Help $_ | Select -ExpandProperty description | Select -ExpandProperty Text";
            var propertiesName = new Hashtable();
            propertiesName.Add("Expression", "Name");
            var propertiesDescription = new Hashtable();
            propertiesDescription.Add("Name", "Description");
            propertiesDescription.Add("Expression", ScriptBlock.Create(getHelpCommand));

            currentSession
                .AddCommand(getCommandCmdlet)
                .AddParameter("Module", moduleName)
                .AddParameter("ListImported")
                .AddCommand("Sort-Object")
                .AddParameter("Property", "Noun")
                .AddCommand("Format-Table")
                .AddParameter("-Property", new PSObject[] { propertiesName, propertiesDescription })
                .AddParameter("GroupBy", "Noun");
            Collection<PSObject> cmdlets = currentSession.Invoke();

            WriteObject(cmdlets);
        }
    }
}

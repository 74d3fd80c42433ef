/*
 * Turns any object graph into PowerShell custom objects by sending it through ConvertTo-Json and
 * then ConvertFrom-Json in the given session, so typed client models become plain property bags.
 * Depth 10 caps the nesting: ConvertTo-Json writes levels deeper than that as strings.
 */
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    public class FormatOutput
    {
        public static Collection<PSObject> ReplaceObjectsWithHashtables(System.Management.Automation.PowerShell currentSession, object objectToFormat)
        {
            currentSession.Commands.Clear();
            currentSession
                .AddCommand("ConvertTo-Json")
                .AddParameter("InputObject", objectToFormat)
                .AddParameter("Depth", 10)
                .AddCommand("ConvertFrom-Json")
                .AddParameter("Depth", 10);
            Collection<PSObject> cmdletsFinal = currentSession.Invoke();

            return cmdletsFinal;
        }
    }
}

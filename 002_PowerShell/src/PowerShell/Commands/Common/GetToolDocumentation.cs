/*
 * Writes an HTML reference for the module into the shell's current directory. EndProcessing reads
 * the module's name, version, company, description and exported commands through Get-Module.
 * CreateHTMLHelpFile then builds the page: a header, a table of contents of anchor links, and for
 * each command its full Get-Help text, HTML-encoded, with the section headings bolded by
 * MakeCmdletHeadersBold. CreatePDFHelpFile prints an existing HTML file of the same name to a PDF
 * printer on Windows. Its print handler pd_PrintPage draws each page using the printFont and
 * streamToPrint fields, which must be set before printing starts.
 */
using Microsoft.PowerShell.Commands;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Security;

namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Common
{
    using PowerShell = System.Management.Automation.PowerShell;

    [Cmdlet(VerbsCommon.Get, "EvvimexToolDocumentation", HelpUri = "https://docs.example/powershell/#Get-EvvimexToolDocumentation")]
    public class GetToolDocumentation : PSCmdlet
    {
        /// <summary>
        /// pd_PrintPage draws every line with this font. CreatePDFHelpFile creates it before the
        /// print call and disposes it afterwards.
        /// </summary>
        private Font printFont;
        /// <summary>
        /// pd_PrintPage keeps reading from wherever the previous page stopped, so this reader's
        /// position is what carries printing from one page to the next.
        /// </summary>
        private StreamReader? streamToPrint;

        protected override void EndProcessing()
        {
            using PowerShell currentSession = PowerShell.Create(RunspaceMode.CurrentRunspace);
            // Bound by type so the built-in Get-Module runs directly, not a command of the same
            // name.
            var getModuleCmdlet = new CmdletInfo("Get-Module", typeof(GetModuleCommand));

            // Get module info
            currentSession.AddCommand(getModuleCmdlet);
            // Without -ListAvailable, Get-Module returns only loaded modules. If the module is not
            // loaded, the collection is empty and the [0] index below throws.
            currentSession.AddArgument("syvivio.Platform.API.SDK.PowerShell");
            Collection<PSObject> moduleCollection = currentSession.Invoke();
            // Name and Version are read without null checks. CompanyName and Description use ?.
            // because a manifest can leave them unset, and they then fall back to "N/A".
            string? moduleName = moduleCollection[0].Properties["Name"].Value.ToString();
            string? moduleVersion = moduleCollection[0].Properties["Version"].Value.ToString();
            string? moduleCompany = moduleCollection[0].Properties["CompanyName"].Value?.ToString();
            string? moduleDescription = moduleCollection[0].Properties["Description"].Value?.ToString();
            // ExportedCommands maps each command name to its CommandInfo. Its keys drive both the
            // table of contents and the help sections.
            var moduleCmdletCollection = (Dictionary<string, CommandInfo>)moduleCollection[0].Properties["ExportedCommands"].Value;

            // Any null value is replaced by "N/A" so the header always shows some text.
            CreateHTMLHelpFile(currentSession, moduleName ?? "N/A", moduleVersion ?? "N/A", moduleCompany ?? "N/A", moduleDescription ?? "N/A", moduleCmdletCollection);
        }

        /// <summary>
        /// Builds the whole page as one string and writes it only at the end, so a failure during a
        /// help lookup leaves no partial file.
        /// </summary>
        protected void CreateHTMLHelpFile(PowerShell currentSession,
                                        string name,
                                        string version,
                                        string company,
                                        string description,
                                        Dictionary<string, CommandInfo> cmdlets)
        {
            var getHelpCmdlet = new CmdletInfo("Get-Help", typeof(GetHelpCommand));

            // For example, name "Tools" and version "1.2.0" give "Tools-1.2.0.html".
            // File.WriteAllText overwrites an existing file with that name.
            string outputFileName = name + "-" + version + ".html";
            string helpFileContent = "<!DOCTYPE html>\n" +
                "<html>" +
                "<head>" +
                "<meta http-equiv='content-type' content='text/html; charset=utf-8'>\n" +
                "<title>" + name + "</title>\n" +
                "</head>\n" +
                "<body style='font-family: Calibri, Helvetica, sans-serif; padding-left: 60px;'>\n" +
                "<h1>" + name + "</h1>\n" +
                "<p>Company: " + company + "</p>\n" +
                "<p>Version: " + version + "</p>\n" +
                "<p>Date: " + DateTime.Now.ToString("dd-MM-yyyy") + "</p>\n" +
                "<p>Description: " + description + "</p>\n" +
                "<br>\n";
            // table of content
            helpFileContent += "<h2>Table of Contents</h2>\n" +
                "<table>\n";
            // Adds one row per exported command, linking to the h3 element with the matching id
            // that is written further down.
            foreach (string cmd in cmdlets.Keys)
            {
                helpFileContent += $"<tr><td><a href='#{cmd}'>{cmd}</a></td></tr>\n";
            }
            helpFileContent +=
                "</table>\n" +
                "<br>\n";
            // cmdlets
            helpFileContent +=
                "<h2>Cmdlets</h2>\n";
            // getting help of cmdlets
            foreach (var cmdlet in cmdlets.Keys)
            {
                // This id is the target of the matching link in the table of contents.
                helpFileContent += $"<h3 id={cmdlet}>{cmdlet}</h3>\n";
                // Clears the previous command's Get-Help pipeline; otherwise each loop would
                // append to it.
                currentSession.Commands.Clear();
                currentSession.AddCommand(getHelpCmdlet);
                currentSession.AddArgument(cmdlet);
                // -Full includes the parameter and detailed sections. Out-String joins the
                // formatted help into one string, so helpInfo[0] holds all of it.
                currentSession.AddParameter("-Full");
                currentSession.AddCommand("Out-String");
                Collection<PSObject> helpInfo = currentSession.Invoke();

                // Encoding first turns <, > and & in the help text into entities so they appear
                // literally inside pre. The bold tags are added afterwards so they are not encoded
                // themselves.
                string helpFileEntry = System.Net.WebUtility.HtmlEncode(helpInfo[0].ToString());
                helpFileEntry = MakeCmdletHeadersBold(helpFileEntry);

                // The pre element keeps the line breaks and indentation of the help text.
                helpFileContent = helpFileContent + "<pre>" + "\n" + helpFileEntry + "\n" + "</pre>\n";
            }

            helpFileContent +=
                "</body>\n" +
                "</html>";

            // get current directory of the shell
            string outputFilePath = SessionState.Path.CurrentFileSystemLocation.ProviderPath + Path.DirectorySeparatorChar;
            // A SecurityException only produces a message. Any other failure, such as a locked
            // file, becomes a non-terminating error whose target is the directory.
            try
            {
                // outputFilePath already ends with a separator, and Path.Combine does not add a
                // second one.
                File.WriteAllText(Path.Combine(outputFilePath, outputFileName), helpFileContent);
                WriteObject("File '" + outputFileName + "' created at: " + outputFilePath);
            }
            catch (SecurityException)
            {
                WriteObject("PowerShell does not have the required permissions. Please run as administrator and try again!");
            }
            catch (Exception e)
            {
                WriteError(new ErrorRecord(e, "CreateFileFailed", ErrorCategory.WriteError, outputFilePath));
            }
        }

        /// <summary>
        /// Wraps the Get-Help section headings in b tags and cuts the text at REMARKS. Replace is
        /// case-sensitive and replaces every uppercase occurrence, wherever it appears in the text.
        /// </summary>
        protected string MakeCmdletHeadersBold(string cmdletHelpText)
        {
            cmdletHelpText = cmdletHelpText.Replace("NAME", "<b>NAME</b>");
            cmdletHelpText = cmdletHelpText.Replace("SYNOPSIS", "<b>SYNOPSIS</b>");
            cmdletHelpText = cmdletHelpText.Replace("SYNTAX", "<b>SYNTAX</b>");
            cmdletHelpText = cmdletHelpText.Replace("DESCRIPTION", "<b>DESCRIPTION</b>");
            cmdletHelpText = cmdletHelpText.Replace("PARAMETERS", "<b>PARAMETERS</b>");
            cmdletHelpText = cmdletHelpText.Replace("INPUTS", "<b>INPUTS</b>");
            cmdletHelpText = cmdletHelpText.Replace("OUTPUTS", "<b>OUTPUTS</b>");
            cmdletHelpText = cmdletHelpText.Replace("NOTES", "<b>NOTES</b>");
            cmdletHelpText = cmdletHelpText.Replace("RELATED LINKS", "<b>RELATED LINKS</b>");
            // Drops the REMARKS section and everything after it. The test index > 0 leaves the
            // text unchanged when REMARKS is missing or sits at the very start.
            var index = cmdletHelpText.IndexOf("REMARKS");
            if (index > 0)
            {
                cmdletHelpText = cmdletHelpText.Substring(0, index);
            }

            return cmdletHelpText;

        }

        /// <summary>
        /// Reads name-version.html from the current directory, so CreateHTMLHelpFile must have
        /// written that file first. pd_PrintPage draws each line as plain text, so the PDF shows
        /// the raw HTML source.
        /// </summary>
        protected void CreatePDFHelpFile(PowerShell currentSession,
                                        string name,
                                        string version,
                                        string company,
                                        string description,
                                        Dictionary<string, CommandInfo> cmdlets)
        {
            var getHelpCmdlet = new CmdletInfo("Get-Help", typeof(GetHelpCommand));

            // get current directory of the shell
            string outputFileName = name + "-" + version + ".pdf";
            string outputFilePath = SessionState.Path.CurrentFileSystemLocation.ProviderPath + Path.DirectorySeparatorChar;
            string fileFullPath = Path.Combine(outputFilePath, outputFileName);

            string headerContent = $"{name}\n" +
                $"Company: {company}\n" +
                $"Version: {version}\n" +
                $"Date: {DateTime.Now.ToString("dd-MM-yyyy")}\n" +
                $"Description: {description}\n";

            // outputFilePath ends with a separator, so joining the strings directly gives a valid
            // path.
            string htmlFilePath = outputFilePath + name + "-" + version + ".html";

            // Converts the HTML to PDF
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Any failure, including a missing HTML file or printer, is reported only as a
                // message, not as an error record.
                try
                {
                    streamToPrint = new StreamReader(htmlFilePath);
                    // The inner finally closes the reader and disposes the font even if printing
                    // throws, before the outer catch writes its message.
                    try
                    {
                        // Must be set before Print is called, because pd_PrintPage reads it for
                        // every page.
                        printFont = new Font("Calibri", 10);
                        using PrintDocument pd = new PrintDocument();
                        // Print raises PrintPage once per page until a handler sets HasMorePages
                        // to false.
                        pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                        // Selects a PDF printer by name. PrintToFile together with PrintFileName
                        // makes it write to fileFullPath.
                        pd.PrinterSettings.PrinterName = "Microsoft Print to PDF";
                        pd.PrinterSettings.PrintToFile = true;
                        pd.PrinterSettings.PrintFileName = fileFullPath;
                        pd.Print();
                        WriteObject("File '" + outputFileName + "' created at: " + outputFilePath);
                    }
                    finally
                    {
                        streamToPrint.Close();
                        printFont?.Dispose();
                    }
                }
                catch (Exception)
                {
                    WriteObject("There was a problem creating the file.");
                }
            }
            else
            {
                WriteObject("PDF creation is currently supported only on the Windows Operating System.");
            }
        }

        /// <summary>
        /// Draws one page: as many lines from streamToPrint as fit between the margins, placed one
        /// line height apart.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // On other platforms the handler draws nothing and leaves HasMorePages false, which
            // ends printing.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                float linesPerPage = 0;
                float yPos = 0;
                int count = 0;
                float leftMargin = ev.MarginBounds.Left;
                float topMargin = ev.MarginBounds.Top;
                // line stays null only when the reader reaches end of file. The loop tests count
                // before calling ReadLine, so a full page stops without reading ahead, and no line
                // is consumed and lost.
                string? line = null; 

                // Calculate the number of lines per page.
                linesPerPage = ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics);
                // Print each line of the file.
                while (count < linesPerPage &&
                   ((line = streamToPrint.ReadLine()) != null)) 
                {
                    // With a 15-unit line height, the third line (count 2) is drawn at topMargin +
                    // 30.
                    yPos = topMargin + (count * printFont.GetHeight(ev.Graphics));
                    ev.Graphics.DrawString(line, printFont, Brushes.Black,
                       leftMargin, yPos, new StringFormat());
                    count++;
                } 
                // If more lines exist, print another page.
                if (line != null)
                    ev.HasMorePages = true;
                else
                    ev.HasMorePages = false;
            }
        }
    }
}

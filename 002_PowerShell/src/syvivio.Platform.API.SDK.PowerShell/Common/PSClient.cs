/*
 * Builds an authenticated API client for a cmdlet from a saved profile. The session variables
 * ConfigName and ConfigPath pick a profile in a configuration file. That profile's username,
 * client key, base URL and two hex-encoded protected secrets are read. DecryptDPAPIString decodes
 * the secrets, and all the values are passed to a new BssClient. An empty or incomplete profile is
 * reported as text on the cmdlet's output and leaves bssClient null, which callers check before
 * sending requests.
 */
using System;
using System.Runtime.InteropServices;
using System.Management.Automation;
using System.Text;
using Syvivio.Platform.Api.Client;
using Syvivio.Platform.Api.Client.Abstractions;
using syvivio.Platform.API.SDK.PowerShell.Utilities;
using Microsoft.Extensions.Logging;
using Moq;
using System.Security.Cryptography;
using System.CodeDom.Compiler;

namespace syvivio.Platform.API.SDK.PowerShell.Common
{
    public class PSClient
    {
        /// <summary>
        /// Null until the constructor finds a complete profile, so every caller must test it before
        /// use.
        /// </summary>
        public IBssClient bssClient { get; set; }
        public PSClient(System.Management.Automation.PowerShell currentSession, PSCmdlet cmdlet)
        {
            

            // If either session variable is absent, nothing is written and bssClient stays null,
            // so the calling cmdlet has to report the failure itself.
            if(cmdlet.SessionState.PSVariable.Get("ConfigName") != null && cmdlet.SessionState.PSVariable.Get("ConfigPath") != null)
            {
                var currentProfile = (cmdlet.SessionState.PSVariable.Get("ConfigName").Value).ToString();
                var configurationMap = ConfigUtils.ReadConfigFromFile((cmdlet.SessionState.PSVariable.Get("ConfigPath").Value).ToString(), currentProfile);
                if (configurationMap.Count > 0)
                {
                    // All five keys must be present. A profile missing any of them falls through
                    // to the message telling the user to run Set-IwcProfile.
                    if(configurationMap.ContainsKey("Username") && configurationMap.ContainsKey("Password") && configurationMap.ContainsKey("ClientKey") && configurationMap.ContainsKey("ClientSecret") && configurationMap.ContainsKey("BaseURL") )
                    {
                        var username = configurationMap["Username"];
                        var encryptedPassword = configurationMap["Password"];
                        var clientkey = configurationMap["ClientKey"];
                        var encryptedClientSecret = configurationMap["ClientSecret"];
                        var baseURL = new System.Uri(configurationMap["BaseURL"]);
                        // The logger handed to BssClient is a Moq mock object, so its log calls
                        // produce nothing the user sees.
                        var logger = new Mock<ILogger<BssClient>>().Object;

                        // Both secrets are stored as hex text and are decoded here. A non-hex
                        // character makes Byte.Parse throw a FormatException, which escapes the
                        // constructor.
                        var password = DecryptDPAPIString(encryptedPassword);
                        var clientSecret = DecryptDPAPIString(encryptedClientSecret);

                        bssClient = new BssClient(clientkey, clientSecret, username, password, baseURL, logger);

                        if (bssClient == null)
                        {
                            cmdlet.WriteObject("The BSS client did not initialize properly!");
                            return;
                        }
                    }
                    else
                    {
                        cmdlet.WriteObject("You did not configure the credentials. Please run 'Set-IwcProfile' and retry!");
                        return;
                    }
                    
                }
                else
                {
                    cmdlet.WriteObject("Configuration file was empty. Please run 'Set-IwcProfile' and retry!");
                }
            }
        }


        /// <summary>
        /// Turns a hex string into bytes, two characters per byte, and reads them as text. For
        /// example, "4100" gives bytes 0x41 and 0x00, which read as UTF-16 give "A". On Windows the
        /// bytes are first unprotected with DPAPI under the current user's scope, so the data can
        /// be recovered only by the same user account that protected it.
        /// </summary>
        private String DecryptDPAPIString(string encrypted)
        {
            // encrypted is a String that contains hexadecimal characters ("00-FF").
            // Convert string to a byte[]
            String decryptedText = null;
            // Integer division drops a trailing odd character, so "ABC" yields a single byte from
            // "AB".
            int NumberChars = encrypted.Length / 2;
            byte[] encryptedData = new byte[NumberChars];
            for (var i = 0; i < NumberChars; i++)
            {
                encryptedData[i] = Byte.Parse(encrypted.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);

            }


            if(RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Decrypt the data.
                byte[] decryptedData = ProtectedData.Unprotect(encryptedData, null, DataProtectionScope.CurrentUser);
                // Encoding.Unicode reads the bytes as UTF-16 little-endian, two bytes per
                // character.
                decryptedText = Encoding.Unicode.GetString(decryptedData);
            }
            else
            {
                // Off Windows, ConvertFrom-SecureString writes the UTF-16 bytes as hex without encryption
                decryptedText = Encoding.Unicode.GetString(encryptedData);
            }
            
            return decryptedText;
        }

    }
}

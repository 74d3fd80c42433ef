/*
 * Builds, reads and writes the JSON settings file. Two builders produce indented JSON with Version
 * "3" and the keys Username, Password, ClientKey, ClientSecret and BaseURL. WriteToFile stores
 * such text under the given name with ".json" added, and ReadConfigFromFile loads a file back into
 * a string dictionary.
 */
using Newtonsoft.Json;
using System.Security;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    internal class ConfigUtils
    {
        /// <summary>
        /// Same keys with empty values, ready to be filled in.
        /// </summary>
        internal static string CreateConfigBodyForTemplate()
        {
            var configBody = JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                { "Version", "3" },
                { "Username", "" },
                { "Password", "" },
                { "ClientKey", "" },
                { "ClientSecret", "" },
                { "BaseURL", "" }
            }, Newtonsoft.Json.Formatting.Indented);

            return configBody;
        }

        internal static string CreateConfigBody(string username, string password, string clientKey, string clientSecret, string baseURL)
        {
            // Values are written as given; a null argument is written as JSON null.
            var configBody = JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                { "Version", "3" },
                { "Username", username },
                { "Password", password },
                { "ClientKey", clientKey },
                { "ClientSecret", clientSecret },
                { "BaseURL", baseURL }
            }, Newtonsoft.Json.Formatting.Indented);

            return configBody;
        }

        internal static Dictionary<string,string> ReadConfigFromFile(string path, string filename)
        {
            string fullPath;
            // Adds a separator only when path lacks one: "cfg" and "a.json" give "cfg/a.json" on
            // Unix, and "cfg/" gives the same result.
            if(path.EndsWith(System.IO.Path.DirectorySeparatorChar))
            {
                fullPath = path + filename;
            }
            else
            {
                fullPath = path + System.IO.Path.DirectorySeparatorChar + filename;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();

            // A missing file returns an empty dictionary rather than an error, so callers must
            // check for each key.
            if (System.IO.File.Exists(fullPath))
            {
                try
                {
                    string jsonValues = File.ReadAllText(fullPath);
                    // A file containing only the JSON literal null deserializes to null, and ??
                    // keeps the empty dictionary.
                    values = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonValues) ?? values;
                }
                catch (SecurityException)
                {
                    // A permissions failure is only printed, and the method returns the empty
                    // dictionary.
                    Console.WriteLine("PowerShell does not have the required permissions. Please run as administrator and try again!");
                }
                catch (Exception ce)
                {
                    Console.WriteLine("There was a problem reading the file.");
                    Console.WriteLine(ce.ToString());
                    // Other failures are printed and then rethrown with their original stack
                    // trace.
                    throw;
                }
            }

            return values;
        }

        /// <summary>
        /// "settings" is saved as "settings.json", while "settings.json" would become
        /// "settings.json.json". The method never throws; it returns a message in every case.
        /// </summary>
        internal static string WriteToFile(string path, string filename, string content)
        {
            filename += ".json";
            try
            {
                // Overwrites any existing file with the same name.
                File.WriteAllText(Path.Combine(path, filename), content);
                return "File '" + filename + "' created at: " + path;
            }
            catch (SecurityException)
            {
                return "PowerShell does not have the required permissions. Please run as administrator and try again!";
            }
            catch (Exception)
            {
                return "There was a problem creating the file.";
            }
        }
    }
}

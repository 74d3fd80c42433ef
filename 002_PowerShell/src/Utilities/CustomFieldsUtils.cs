/*
 * Parses "key=value" strings from command arguments into API request objects. Each non-null entry
 * is split at its first '=', and everything after it, including any further '=', becomes the
 * value.
 */
using Syvivio.Platform.Api.Client.Models.Api;

namespace syvivio.Platform.API.SDK.PowerShell.Utilities
{
    internal class CustomFieldsUtils
    {
        /// <summary>
        /// For example, "12=a=b" gives Id 12 and Value "a=b", and "12=" gives an empty Value. Null
        /// entries are skipped. int.Parse throws FormatException for a non-numeric id and
        /// OverflowException for one beyond the int range.
        /// </summary>
        internal static List<CustomFieldValueSave> GetCustomFieldValueSaveList(string[] customFields)
        {
            List<CustomFieldValueSave> customFieldsList = new List<CustomFieldValueSave>();
            char equalsSign = '=';
            int endIndex;
            for (int i = 0; i < customFields.Length; i++)
            {
                if (customFields[i] != null)
                {
                    CustomFieldValueSave customField = new CustomFieldValueSave();
                    endIndex = customFields[i].IndexOf(equalsSign);
                    // An entry with no '=' is rejected with a message showing the expected form.
                    if (endIndex < 0)
                        throw new ArgumentException($"Custom field '{customFields[i]}' must be written as id=value.");
                    var fieldId = customFields[i].Substring(0, endIndex);
                    var fieldValue = customFields[i].Substring(endIndex + 1);
                    customField.Id = int.Parse(fieldId);
                    customField.Value = fieldValue;
                    customFieldsList.Add(customField);
                }
            }

            return customFieldsList;
        }

        /// <summary>
        /// Splits the same way but keeps the key as a string: "status=Active" gives apiField
        /// "status" and value "Active", and "=x" gives an empty apiField.
        /// </summary>
        internal static List<UpdateSyncOptionValue> GetUpdateSyncOptionValueList(string[] customFields)
        {
            List<UpdateSyncOptionValue> customFieldsList = new List<UpdateSyncOptionValue>();
            char equalsSign = '=';
            int endIndex;
            for (int i = 0; i < customFields.Length; i++)
            {
                if (customFields[i] != null)
                {
                    UpdateSyncOptionValue customField = new UpdateSyncOptionValue();
                    endIndex = customFields[i].IndexOf(equalsSign);
                    if (endIndex < 0)
                        throw new ArgumentException($"Sync option value '{customFields[i]}' must be written as apiField=value.");
                    var fieldApiField = customFields[i].Substring(0, endIndex);
                    var fieldValue = customFields[i].Substring(endIndex + 1);
                    customField.apiField = fieldApiField;
                    customField.value = fieldValue;
                    customFieldsList.Add(customField);
                }
            }

            return customFieldsList;
        }
    }
}

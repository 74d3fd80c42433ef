/*
 * Carries a sync-option update for one external system: a system name, a numeric system code and a
 * list of api-field/value pairs. ValuesString and ValuesInt hold id/value pairs that differ only
 * in whether the id is text or a number.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    /// <summary>
    /// External validation example: {"systemName":"iSell","systemCode":4,"customFields":[{"apiField":"societe","value":"SADASD"}]}
    /// </summary>
    public class UpdateSyncOption
    {
        /// <summary>
        /// The lower-case property names match the JSON keys in the example above as written.
        /// </summary>
        public string systemName { get; set; }

        public int systemCode { get; set; }

        public List<UpdateSyncOptionValue> customFields { get; set; }

    }

    /// <summary>
    /// External validation example: {"systemName":"iSell","systemCode":4,"customFields":[{"apiField":"societe","value":"SADASD"}]}
    /// </summary>
    public class UpdateSyncOptionValue
    {

        public string apiField { get; set; }

        public string value { get; set; }
    }

    public class ValuesString
    {
        public string id { get; set; }
        public string value { get; set; }
    }

    public class ValuesInt
    {
        public int id { get; set; }
        public string value { get; set; }
    }
}

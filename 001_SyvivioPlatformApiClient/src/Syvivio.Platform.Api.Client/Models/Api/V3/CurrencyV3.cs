/*
 * Currency as a Guid-keyed record with name, mnemonic, sign and code as text.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class CurrencyV3
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Mnemonic { get; set; }

        public string Sign { get; set; }

        public string Code { get; set; }
    }
}

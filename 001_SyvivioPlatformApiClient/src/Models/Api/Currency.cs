/*
 * Currency record with a Guid id plus name, sign, mnemonic and code strings.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Currency
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string mnemonic { get; set; }
        public string sign { get; set; }
        public string code { get; set; }
    }
}

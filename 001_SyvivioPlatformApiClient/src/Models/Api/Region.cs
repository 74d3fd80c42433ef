/*
 * Country and state pair from the V3 models, listed in TaxRule.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Region
    {
        public Country country { get; set; }
        public State state { get; set; }
    }
}

/*
 * Wraps a sequence of UsageByMeter under the lower-case property meters.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UsagesByMeter
    {
        public IEnumerable<UsageByMeter> meters { get; set; }
    }
}

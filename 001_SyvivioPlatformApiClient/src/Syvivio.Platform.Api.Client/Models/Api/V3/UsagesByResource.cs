/*
 * Wraps a sequence of UsageByResource entries under Resources.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UsagesByResource
    {
        public IEnumerable<UsageByResource> Resources { get; set; }
    }
}

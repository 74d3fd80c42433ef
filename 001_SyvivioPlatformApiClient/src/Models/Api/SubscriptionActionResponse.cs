/*
 * Action result: a success flag plus any LeaseError entries.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class SubscriptionActionResponse
    {
        public bool Succeed { get; set; }
        public IReadOnlyCollection<LeaseError> Errors { get; set; }
    }
}

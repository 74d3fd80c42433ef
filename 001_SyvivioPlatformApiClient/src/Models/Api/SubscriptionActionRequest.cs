/*
 * Options for an action on a subscription: an optional effective date, comments, and three flags
 * that default to false.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class SubscriptionActionRequest
    {
        public DateTimeOffset? effectiveDate { get; set; }
        public string comments { get; set; }
        public bool forceOSSProvisioning { get; set; }
        public bool updateCitrixExternalSystem { get; set; }
        public bool dataMigration { get; set; }
    }
}

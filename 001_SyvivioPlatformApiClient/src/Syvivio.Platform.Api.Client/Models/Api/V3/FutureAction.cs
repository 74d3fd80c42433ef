using System;
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    /// <summary>
    /// AddonId, FromQuantity and ToQuantity are the only nullable members, so they read as null
    /// when not given; the Guid ids and the four dates fall back to Guid.Empty and
    /// default(DateTimeOffset) instead.
    /// </summary>
    public class FutureAction
    {
        /// <summary>
        /// Future action id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The subscription id that the pending action is attached to
        /// </summary>
        public Guid SubscriptionId { get; set; }

        /// <summary>
        /// The addon id that the pending action is attached to
        /// </summary>
        public Guid? AddonId { get; set; }

        /// <summary>
        /// Subscription type
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// The quantity of the subscription before any uplift or down
        /// </summary>
        public decimal? FromQuantity { get; set; }

        /// <summary>
        /// The quantity of the subscription the period after the pending action effective date
        /// </summary>
        public decimal? ToQuantity { get; set; }

        /// <summary>
        /// The date the action was requested
        /// </summary>
        public DateTimeOffset RequestDate { get; set; }

        /// <summary>
        /// The date the action will be applied to
        /// </summary>
        public DateTimeOffset EffectiveDate { get; set; }

        /// <summary>
        /// Creation date of subscription pending action
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Last update date of subscription pending action
        /// </summary>
        public DateTimeOffset UpdatedAt { get; set; }
    }
}

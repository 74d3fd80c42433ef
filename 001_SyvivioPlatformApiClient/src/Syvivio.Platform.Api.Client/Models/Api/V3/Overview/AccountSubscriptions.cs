/*
 * Subscription counts (total, active, suspended, trial) plus a decimal monthly run rate and annual
 * and lifetime totals.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountSubscriptions
    {
        public int Count { get; set; }

        public int Active { get; set; }

        public int Suspended { get; set; }

        public int Trial { get; set; }

        public decimal MonthlyRunRate { get; set; }

        public decimal AnnualTotal { get; set; }

        public decimal LifetimeTotal { get; set; }
    }
}

/*
 * A top-level account summary: a decimal Balance, a nullable AvailableCredit, and nested blocks
 * for payments, refunds, subscriptions, invoices and cases.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountOverview
    {
        public decimal Balance { get; set; }

        public decimal? AvailableCredit { get; set; }

        public AccountPayments Payments { get; set; }

        public AccountRefunds Refunds { get; set; }

        public AccountSubscriptions Subscriptions { get; set; }

        public AccountInvoices Invoices { get; set; }

        public AccountCases Cases { get; set; }
    }
}

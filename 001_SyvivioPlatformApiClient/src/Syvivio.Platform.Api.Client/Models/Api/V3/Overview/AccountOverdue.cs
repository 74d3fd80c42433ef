/*
 * The count and decimal Total of overdue items, nested in AccountInvoices.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountOverdue
    {
        public int Count { get; set; }

        public decimal Total { get; set; }
    }
}

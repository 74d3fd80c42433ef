/*
 * The count and decimal Total of debits, nested in AccountInvoices.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountDebit
    {
        public int Count { get; set; }

        public decimal Total { get; set; }
    }
}

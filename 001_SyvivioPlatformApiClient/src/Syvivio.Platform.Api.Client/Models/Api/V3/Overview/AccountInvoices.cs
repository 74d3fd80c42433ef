/*
 * An invoice summary: count, nullable last and next invoice dates, and nested count-and-total
 * blocks for credit, debit and overdue.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountInvoices
    {
        public int Count { get; set; }

        public DateTimeOffset? LastInvoiceDate { get; set; }

        public DateTimeOffset? NextInvoiceDate { get; set; }

        public AccountCredit Credit { get; set; }

        public AccountDebit Debit { get; set; }

        public AccountOverdue Overdue { get; set; }
    }
}

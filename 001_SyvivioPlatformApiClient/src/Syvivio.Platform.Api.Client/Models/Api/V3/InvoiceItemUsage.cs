/*
 * Usage line of an invoice item: a name with decimal quantity, unit price and total.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class InvoiceItemUsage
    {
        public string Name { get; set; }

        public decimal Quantity { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal Total { get; set; }
    }
}

/*
 * A decimal amount with a user-defined flag; OrderItem uses it for both unit price and unit cost.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemUnitAmount
    {
        public decimal Value { get; set; }

        public bool IsUserDefined { get; set; }
    }
}

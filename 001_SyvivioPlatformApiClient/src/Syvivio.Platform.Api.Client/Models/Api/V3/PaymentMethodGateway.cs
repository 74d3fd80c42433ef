/*
 * A gateway reference with an int id and a name, held by PaymentMethodV3.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class PaymentGateway
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}

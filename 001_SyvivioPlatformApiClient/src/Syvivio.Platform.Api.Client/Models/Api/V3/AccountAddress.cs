/*
 * Address shapes: the creation shape with a nullable state id, a read shape that adds an integer
 * Id, and a billing creation shape that adds nothing.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class AccountAddress : AccountCreateAddress
    {
        public int Id { get; set; }
    }

    public class AccountCreateAddress
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string PostCode { get; set; }

        public int CountryId { get; set; }

        public int? StateId { get; set; }
    }

    public class AccountCreateBillingAddress : AccountCreateAddress { }
}

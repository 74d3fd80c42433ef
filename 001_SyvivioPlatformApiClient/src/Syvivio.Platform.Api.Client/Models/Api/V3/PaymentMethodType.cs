/*
 * Payment method kinds, numbered 0 (CreditCard) to 4 (Other).
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum PaymentMethodType
    {
        CreditCard,
        BankTransfer,
        DirectDebit,
        Cash,
        Other
    }
}

/*
 * Three empty subclasses that reuse AccountDto's members under different type names.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Account : AccountDto { }

    public class AccountDetails : AccountDto { }

    public class AccountInfo : AccountDto { }
}

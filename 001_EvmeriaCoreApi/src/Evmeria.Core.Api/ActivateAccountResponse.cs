/*
 * Returns the activated account's user record along with the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class ActivateAccountResponse : DataResponseBase
    {
        public User User { get; set; }
    }
}

/*
 * Returns the affected user record along with the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class UnsubscribeAccountResponse : DataResponseBase
    {
        public User User { get; set; }
    }
}

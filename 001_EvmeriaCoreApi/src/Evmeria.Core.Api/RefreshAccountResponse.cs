/*
 * Returns the refreshed account along with the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class RefreshAccountResponse : DataResponseBase
    {
        public Account Account { get; set; }
    }
}

/*
 * Asks to unsubscribe an account and carries free-text comments.
 */
namespace Evmeria.Core.Api
{
    public class UnsubscribeAccountRequest : AccountRequest
    {
        public string Comments { get; set; }
    }
}

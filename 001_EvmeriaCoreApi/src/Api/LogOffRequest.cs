/*
 * Logoff request; the token constructor stores the token on the inherited Data.
 */
namespace Evmeria.Core.Api
{
    public class LogOffRequest : Request
    {
        public LogOffRequest()
        {

        }
        public LogOffRequest(Token token)
        {
            base.Data.Token = token;
        }
    }
}

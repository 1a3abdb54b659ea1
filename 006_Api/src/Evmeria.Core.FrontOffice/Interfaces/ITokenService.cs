/*
 * Gives access to the current token, blocking or asynchronously.
 */
using Evmeria.Core.Api;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface ITokenService
{
    Token GetToken();
    Task<Token> GetTokenAsync();
}

/*
 * Account request whose account type defaults to Internal.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class AccountRequest : Request
    {
        public AccountType AccountType { get; set; } = AccountType.Internal;
    }
}

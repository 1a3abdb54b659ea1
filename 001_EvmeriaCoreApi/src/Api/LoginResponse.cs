/*
 * Login result holding the account and activation details; Default builds a new empty instance on
 * every read.
 */
using Evmeria.Core.Exception;

namespace Evmeria.Core.Api
{
    public class LoginResponse : DataResponseBase
    {
        public Account Account { get; set; }
        public ActivationInformation ActivationInformation { get; set; }
        public static LoginResponse Default => new();
    }
}

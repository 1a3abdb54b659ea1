/*
 * Event data that pairs a login exception with the login response that came with it; both are
 * fixed at construction.
 */
using System;

using Evmeria.Core.Exception;

namespace Evmeria.Core.Api
{
    public class LoginExceptionEventArgs : EventArgs
    {
        public LoginExceptionEventArgs(LogInException exception, Response<LoginResponse> response)
        {
            Exception = exception;
            Response = response;
        }

        public LogInException Exception { get; }
        public Response<LoginResponse> Response { get; }
    }
}

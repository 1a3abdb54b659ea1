/*
 * Declares a void callback that receives one LoginExceptionEventArgs instance.
 */
namespace Evmeria.Core.Api
{
    public delegate void LoginExceptionHandler(LoginExceptionEventArgs eventArgs);
}

/*
 * Generic command type whose constructor accepts an asynchronous delegate, a busy-flag option and
 * an error callback.
 */
using System;
using System.Threading.Tasks;

namespace Evmeria.Core.Mvvm
{
    class AsyncCommand<T>
    {
        public AsyncCommand(Func<T, Task> execute, bool manageIsBusyFlag = true, Action<Exception> errorHandler = null)
        {

        }
    }
}

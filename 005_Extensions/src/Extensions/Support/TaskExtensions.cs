namespace Evmeria.Core.Extensions;

/// <summary>
/// TaskExtensions
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    /// Fire and forget task (run the task without await).
    /// </summary>
    /// <param name="task">Task to run</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget(this Task task, Action<Exception>? exceptionHandler = null, bool continueOnCapturedContext = false)
        => task.FireAndForget<Exception>( exceptionHandler, continueOnCapturedContext );

    /// <summary>
    /// Fire and forget task (run the task without await).
    /// </summary>
    /// <typeparam name="TResult">Task return type</typeparam>
    /// <param name="task">Task to run</param>
    /// <param name="resultAction">Result handler</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget<TResult>(this Task<TResult> task, Action<TResult>? resultAction = null, Action<Exception>? exceptionHandler = null, bool continueOnCapturedContext = false)
        => task.FireAndForget<TResult, Exception>( resultAction, exceptionHandler, continueOnCapturedContext );

    /// <summary>
    /// Fire and forget task (run the task without await).<br></br> The exception is passed to the handler as TException if the task run fails.
    /// </summary>
    /// <typeparam name="TResult">Task return type</typeparam>
    /// <typeparam name="TException">Exception type passed to the handler</typeparam>
    /// <param name="task">Task to run</param>
    /// <param name="resultAction">Result handler</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget<TResult, TException>(this Task<TResult> task, Action<TResult>? resultAction = null, Action<TException>? exceptionHandler = null, bool continueOnCapturedContext = false)
        where TException : Exception
    {
        // With None, this runs whether the task succeeded or failed. Without an explicit scheduler
        // it runs on TaskScheduler.Current at the time of the call. If a handler throws, the
        // exception faults this continuation, which nothing awaits.
        task.ContinueWith(t =>
        {
            // Reading Exception marks the fault as observed, so a failed task does not surface as
            // an unobserved task exception.
            if ( t.Exception != null )
            {
                // Exception is an AggregateException. The handler gets it only when TException
                // matches it, otherwise the first inner exception. If neither matches, the handler
                // receives null.
                exceptionHandler?.Invoke( t.Exception as TException ?? t.Exception.InnerException as TException );
            }
            else
            {
                // The task has already completed, so Result does not block here.
                resultAction?.Invoke( t.Result );
            }
        }, TaskContinuationOptions.None)
        .ConfigureAwait( continueOnCapturedContext );
    }

    /// <summary>
    /// Fire and forget task (run the task without await).<br></br> The exception is passed to the handler as TException if the task run fails.
    /// </summary>
    /// <typeparam name="TException">Exception type passed to the handler</typeparam>
    /// <param name="task">Task to run</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget<TException>(this Task task, Action<TException>? exceptionHandler = null, bool continueOnCapturedContext = false)
        where TException : Exception
        => task.ContinueWith(t =>
        {
            // OnlyOnFaulted skips this continuation on success or cancellation, so the handler
            // only sees faults.
            if ( t.Exception != null )
            {
                exceptionHandler?.Invoke( t.Exception as TException ?? t.Exception.InnerException as TException );
            }
        }, TaskContinuationOptions.OnlyOnFaulted);

    /// <summary>
    /// Fire and forget task (run the task without await).
    /// </summary>
    /// <param name="action">Action to run</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget(this Action action, Action<Exception>? exceptionHandler = null, in bool continueOnCapturedContext = false)
        => action.FireAndForget<Exception>( exceptionHandler, in continueOnCapturedContext );

    /// <summary>
    /// Fire and forget task (run the task without await).<br></br> The exception is passed to the handler as TException if the task run fails.
    /// </summary>
    /// <typeparam name="TException">Exception type passed to the handler</typeparam>
    /// <param name="action">Action to run</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget<TException>(this Action action, Action<TException>? exceptionHandler = null, in bool continueOnCapturedContext = false)
        where TException : Exception
        => Task.Run( action ).ContinueWith( t =>
           {
               // The action runs on the thread pool, and the caller returns at once. Its
               // exceptions reach only this handler.
               if ( t.Exception != null )
               {
                   exceptionHandler?.Invoke( t.Exception as TException ?? t.Exception.InnerException as TException );
               }
           }, TaskContinuationOptions.OnlyOnFaulted)
           .ConfigureAwait( continueOnCapturedContext );

    /// <summary>
    /// Fire and forget task (run the task without await).<br></br> The exception is passed to the handler as TException if the task run fails.
    /// </summary>
    /// <typeparam name="TResult">Func return type</typeparam>
    /// <typeparam name="TException">Exception type passed to the handler</typeparam>
    /// <param name="func">Func to run</param>
    /// <param name="resultAction">Result handler</param>
    /// <param name="exceptionHandler">Exception handler</param>
    /// <param name="continueOnCapturedContext">Synchronization context extension</param>
    public static void FireAndForget<TResult, TException>(this Func<TResult> func, Action<TResult>? resultAction, Action<TException>? exceptionHandler = null, bool continueOnCapturedContext = false)
        where TException : Exception
        => Task.Run( func ).ContinueWith( t =>
        {
            // Same exception rule as for tasks: the aggregate or its first inner exception, cast
            // to TException, or null.
            if ( t.Exception != null )
            {
                exceptionHandler?.Invoke( t.Exception as TException ?? t.Exception.InnerException as TException );
            }
            else
            {
                // The result handler runs on the continuation's thread, not on the caller's.
                resultAction?.Invoke( t.Result );
            }
        }, TaskContinuationOptions.None )
        .ConfigureAwait( continueOnCapturedContext );
}

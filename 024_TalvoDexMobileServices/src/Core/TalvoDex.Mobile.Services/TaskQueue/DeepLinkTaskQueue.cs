/*
 * Holds deferred deep-link work in a thread-safe first-in, first-out queue of task factories. A
 * lazily created shared Instance is provided, though the public constructor also allows separate
 * queues. Enqueue adds work, and StartProcessingQueue later runs each item one at a time, awaiting
 * it before taking the next.
 */
using System.Collections.Concurrent;
using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core.Helpers;

namespace TalvoDex.Mobile.Services.TaskQueue
{
    public class DeepLinkTaskQueue
    {
        private readonly ConcurrentQueue<Func<Task>> _taskQueue;

        private static readonly Lazy<DeepLinkTaskQueue> _instance = new Lazy<DeepLinkTaskQueue>(() =>
            new DeepLinkTaskQueue());

        public DeepLinkTaskQueue()
        {
            _taskQueue = new ConcurrentQueue<Func<Task>>();
        }

        public static DeepLinkTaskQueue Instance => _instance.Value;

        public bool HasTasks => _taskQueue.IsEmpty.Equals(false);

        public void Enqueue(Func<Task> task)
        {
            // A null delegate is dropped instead of being queued.
            if (task.IsNull())
            {
                return;
            }
            _taskQueue.Enqueue(task);
        }

        public async Task StartProcessingQueue()
        {
            try
            {
                // Emptiness is checked on every pass, so tasks enqueued during processing also run
                // in the same call; a failing task is tracked and the loop moves on to the next
                // one.
                while (HasTasks)
                {
                    if (_taskQueue.TryDequeue(out var task))
                    {
                        try
                        {
                            await task();
                        }
                        catch (TaskCanceledException e)
                        {
                            ExceptionHandlerHelper.TrackException(e);
                        }
                        catch (Exception e)
                        {
                            ExceptionHandlerHelper.TrackException(e);
                        }
                    }
                }
            }
            catch (OperationCanceledException e)
            {
                ExceptionHandlerHelper.TrackException(e);
            }
        }
    }
}

// Stand-in for the phone, written for TalvoDex.Mobile: the phone's main (UI) thread. As on Android, one thread runs the
// app's work in order, and an await begun on it continues on it, so that the app's thread-bound locks are held and
// released on the same thread.
using System.Collections.Concurrent;

namespace TalvoDex.Mobile.Host;

public sealed class MainLooper : SynchronizationContext
{
    private readonly BlockingCollection<(SendOrPostCallback Work, object? State)> _queue = new();
    private readonly Thread _thread;

    public MainLooper()
    {
        _thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var (work, state) in _queue.GetConsumingEnumerable()) work(state);
        }) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    public override void Post(SendOrPostCallback d, object? state) => _queue.Add((d, state));

    public override void Send(SendOrPostCallback d, object? state) => RunAsync(() => { d(state); return Task.FromResult(true); }).GetAwaiter().GetResult();

    /// <summary>Runs the work on the main thread and completes with it.</summary>
    public Task<T> RunAsync<T>(Func<Task<T>> work)
    {
        if (Thread.CurrentThread == _thread) return work();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Post(async _ =>
        {
            try { done.SetResult(await work()); }
            catch (Exception e) { done.SetException(e); }
        }, null);
        return done.Task;
    }
}

/*
 * Debounces an action: each call cancels the caller-held token source from the previous call, so
 * only the last call within the delay runs the action, on the thread pool.
 */
using System.Threading;

namespace CommonLib.Helpers;
public static class TimingHelper
{
    public static void Debounce(Action action, ref CancellationTokenSource? cts, int delayInMs = 1000)
    {
        cts?.Cancel();
        cts = new CancellationTokenSource();
        Task.Delay(delayInMs, cts.Token)
            .ContinueWith(t => {
                if (t.IsCanceled)
                    return;
                action(); }, TaskScheduler.Default);
    }
}

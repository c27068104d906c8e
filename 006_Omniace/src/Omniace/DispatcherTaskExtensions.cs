/*
 * Runs work on a CoreDispatcher's thread and returns a task that ends only when that work, its
 * asynchronous part included, has ended. The two non-generic overloads wrap their delegate into
 * the generic one with a throwaway true result.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Core;

namespace Omniace
{
    /// <summary>
    /// CoreDispatcher.RunAsync は渡した処理の await を待たないので、非同期処理の終わり
    /// (と結果、例外) まで待てる形にする。
    /// </summary>
    public static class DispatcherTaskExtensions
    {
        public static async Task<T> RunTaskAsync<T>(this CoreDispatcher dispatcher, Func<Task<T>> func, CoreDispatcherPriority priority = CoreDispatcherPriority.Normal)
        {
            var completion = new TaskCompletionSource<T>();
            // The async lambda becomes a void handler, so awaiting RunAsync covers only queuing
            // and the part before the first await. The completion source carries the rest.
            await dispatcher.RunAsync(priority, async () =>
            {
                try
                {
                    // An exception thrown before or after func's first await reaches SetException,
                    // and the await at 234 rethrows it to the caller.
                    completion.SetResult(await func());
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                }
            });
            return await completion.Task;
        }

        public static Task RunTaskAsync(this CoreDispatcher dispatcher, Func<Task> func, CoreDispatcherPriority priority = CoreDispatcherPriority.Normal)
        {
            return dispatcher.RunTaskAsync(async () => { await func(); return true; }, priority);
        }

        public static Task RunTaskAsync(this CoreDispatcher dispatcher, Action action, CoreDispatcherPriority priority = CoreDispatcherPriority.Normal)
        {
            // An exception from action is raised inside func(), so the same try catches it and the
            // returned task faults.
            return dispatcher.RunTaskAsync(() => { action(); return Task.FromResult(true); }, priority);
        }
    }
}

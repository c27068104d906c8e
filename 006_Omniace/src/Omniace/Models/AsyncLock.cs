using System;
using System.Threading;
using System.Threading.Tasks;

namespace Omniace.Models
{
    /// <summary>
    /// A lock that can be awaited: <c>using (await x.LockAsync()) { ... }</c> lets one caller in at
    /// a time and releases when the returned object is disposed.
    /// </summary>
    public class AsyncLock
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync()
        {
            await semaphore.WaitAsync();
            return new Releaser(semaphore);
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                this.semaphore = semaphore;
            }

            public void Dispose()
            {
                // Releases once, however often the holder is disposed.
                Interlocked.Exchange(ref semaphore, null)?.Release();
            }
        }
    }
}

/*
 * Wraps SemaphoreSlim with no maximum count: AddOne releases one slot, and WaitOne blocks the
 * calling thread until a slot is free and then takes it.
 */
using System.Threading;

namespace Utility.Threading
{
    /// <summary>
    /// 计数信号量：AddOne 加一，WaitOne 等到计数大于零再减一。
    /// </summary>
    public class Semaphore
    {
        private readonly SemaphoreSlim slim;

        public Semaphore(int initialCount)
        {
            slim = new SemaphoreSlim(initialCount);
        }

        public void AddOne()
        {
            slim.Release();
        }

        public void WaitOne()
        {
            slim.Wait();
        }
    }
}

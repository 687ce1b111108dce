using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Utility.Threading
{
    /// <summary>
    /// Wraps one ReaderWriterLockSlim. BeginRead and BeginWrite return a handle whose Dispose
    /// releases the lock, for use in a using block.
    /// </summary>
    public class SimpleRWLock : IDisposable
    {
        private ReaderWriterLockSlim mLock;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDisposable BeginRead()
        {
            // Dispose the handle exactly once, on the thread that acquired it; any other exit
            // throws SynchronizationLockException.
            mLock.EnterReadLock();
            return new DisposableReadLock() { Lock = mLock };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDisposable BeginWrite()
        {
            mLock.EnterWriteLock();
            return new DisposableWriteLock() { Lock = mLock };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            mLock.Dispose();
        }

        private class DisposableReadLock : IDisposable
        {
            public ReaderWriterLockSlim Lock;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                Lock.ExitReadLock();
            }
        }

        private class DisposableWriteLock : IDisposable
        {
            public ReaderWriterLockSlim Lock;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                Lock.ExitWriteLock();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleRWLock()
        {
            mLock = new ReaderWriterLockSlim();
        }
    }
}

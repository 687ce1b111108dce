/*
 * Wraps a ReaderWriterLockSlim so that read and write sections fit in using blocks: BeginRead or
 * BeginWrite enters the lock and returns a token whose Dispose exits it.
 */
using System;
using System.Threading;

namespace Utility.Threading
{
    public class SimpleRWLock : IDisposable
    {
        private ReaderWriterLockSlim mLock;

        public IDisposable BeginRead()
        {
            mLock.EnterReadLock();
            return new DisposableReadLock() { Lock = mLock };
        }

        public IDisposable BeginWrite()
        {
            mLock.EnterWriteLock();
            return new DisposableWriteLock() { Lock = mLock };
        }

        public void Dispose()
        {
            mLock.Dispose();
        }

        private class DisposableReadLock : IDisposable
        {
            public ReaderWriterLockSlim Lock;

            public void Dispose()
            {
                // Must run on the thread that called BeginRead, because the lock tracks its
                // holders per thread.
                Lock.ExitReadLock();
            }
        }

        private class DisposableWriteLock : IDisposable
        {
            public ReaderWriterLockSlim Lock;

            public void Dispose()
            {
                Lock.ExitWriteLock();
            }
        }

        public SimpleRWLock()
        {
            // The default policy forbids recursion, so a second Begin call on a thread that
            // already holds the lock throws.
            mLock = new ReaderWriterLockSlim();
        }
    }
}

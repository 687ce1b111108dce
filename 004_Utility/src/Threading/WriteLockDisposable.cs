/*
 * Holds a write lock on a ReaderWriterLockSlim that the caller supplies, from construction until
 * Dispose, which can only be reached through IDisposable, as in a using block.
 */
using System;
using System.Threading;

namespace Utility.Threading
{
    /// <summary>
    /// Same as SimpleRWLock's write lock
    /// </summary>
    public class WriteLockDisposable : IDisposable
    {
        private readonly ReaderWriterLockSlim mRwLock;

        public WriteLockDisposable(ReaderWriterLockSlim rwLock)
        {
            mRwLock = rwLock;
            mRwLock.EnterWriteLock();
        }

        void IDisposable.Dispose()
        {
            mRwLock.ExitWriteLock();
        }
    }
}

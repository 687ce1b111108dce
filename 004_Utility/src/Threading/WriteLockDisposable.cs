using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Utility.Threading
{
    /// <summary>
    /// Same as SimpleRWLock's write lock
    /// </summary>
    public class WriteLockDisposable : IDisposable
    {
        private readonly ReaderWriterLockSlim mRwLock;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriteLockDisposable(ReaderWriterLockSlim rwLock)
        {
            mRwLock = rwLock;
            // The write lock is taken here. Dispose is an explicit interface member, so release it
            // through using or an IDisposable cast.
            mRwLock.EnterWriteLock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDisposable.Dispose()
        {
            mRwLock.ExitWriteLock();
        }
    }
}

using System;
using System.Threading;

namespace Utility.Threading
{
    /// <summary>
    /// Runs a delegate while holding a ReaderWriterLockSlim in read or write mode. Null arguments
    /// are rejected before any lock is entered, so a failed check never leaves a lock held.
    /// </summary>
    public static class ConcurrencyUtils
    {
        /// <summary>
        /// The lock that the overloads without a lock argument share.
        /// </summary>
        static readonly ReaderWriterLockSlim SharedLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Thread-safe method for reading a given variable.
        /// </summary>
        /// <param name="action">Anonymous method or lamda expression</param>
        public static void AtomRead(Action action)
        {
            AtomRead(SharedLock, action);
        }

        /// <summary>
        /// Thread-safe method for reading a given variable.
        /// </summary>
        /// <param name="readerWriterLockSlim">Lock to use</param>
        /// <param name="action">Anonymous method or lamda expression</param>
        public static void AtomRead(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            if (readerWriterLockSlim == null) throw new ArgumentNullException("readerWriterLockSlim");
            if (action == null) throw new ArgumentNullException("action");

            // With the default no-recursion policy, entering a lock this thread already holds
            // throws LockRecursionException, so the delegate must not call AtomRead or AtomWrite
            // on the same lock.
            readerWriterLockSlim.EnterReadLock();
            // The finally releases the lock even when the delegate throws; the exception still
            // reaches the caller.
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// Thread-safe method for reading a given variable.
        /// </summary>
        /// <typeparam name="T">Type of variable that is thread-safe read</typeparam>
        /// <param name="function">Anonymous method or lamda expression</param>
        /// <returns>Anonymous methods return value</returns>
        public static T AtomRead<T>(Func<T> function)
        {
            return AtomRead(SharedLock, function);
        }

        /// <summary>
        /// Thread-safe method for reading a given variable.
        /// </summary>
        /// <typeparam name="T">Type of variable that is thread-safe read</typeparam>
        /// <param name="readerWriterLockSlim">Lock to use</param>
        /// <param name="function">Anonymous method or lamda expression</param>
        /// <returns>Anonymous methods return value</returns>
        public static T AtomRead<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> function)
        {
            if (readerWriterLockSlim == null) throw new ArgumentNullException("readerWriterLockSlim");
            if (function == null) throw new ArgumentNullException("action");

            readerWriterLockSlim.EnterReadLock();
            try
            {
                // The result is computed while the lock is held; the release in finally runs
                // before the caller receives it.
                return function();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }

        /// <summary>
        /// Thread-safe method for writing/modifing a given variable.
        /// </summary>
        /// <param name="action">Anonymous method or lamda expression</param>
        public static void AtomWrite(Action action)
        {
            AtomWrite(SharedLock, action);
        }

        /// <summary>
        /// Thread-safe method for writing/modifing a given variable.
        /// </summary>
        /// <param name="readerWriterLockSlim">Lock to use</param>
        /// <param name="action">Anonymous method or lamda expression</param>
        public static void AtomWrite(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            if (readerWriterLockSlim == null) throw new ArgumentNullException("readerWriterLockSlim");
            if (action == null) throw new ArgumentNullException("action");

            // Write mode waits until every reader and writer has left and blocks new readers
            // meanwhile, so a long delegate here stalls all readers of this lock.
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }

        /// <summary>
        /// Thread-safe method for writing/modifing a given variable.
        /// </summary>
        /// <typeparam name="T">Type of variable that is thread-safe write</typeparam>
        /// <param name="function">Anonymous method or lamda expression</param>
        /// <returns>Anonymous methods return value</returns>
        public static T AtomWrite<T>(Func<T> function)
        {
            return AtomWrite(SharedLock, function);
        }

        /// <summary>
        /// Thread-safe method for writing/modifing a given variable.
        /// </summary>
        /// <typeparam name="T">Type of variable that is thread-safe write</typeparam>
        /// <param name="readerWriterLockSlim">Lock to use</param>
        /// <param name="function">Anonymous method or lamda expression</param>
        /// <returns>Anonymous methods return value</returns>
        public static T AtomWrite<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> function)
        {
            if (readerWriterLockSlim == null) throw new ArgumentNullException("readerWriterLockSlim");
            if (function == null) throw new ArgumentNullException("action");

            // There is no upgrade from read to write: calling this inside an AtomRead on the same
            // lock throws instead of waiting.
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                return function();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }
    }
}

/*
 * Runs cleanup once: explicit Dispose releases managed resources and DisposeObject, the finalizer
 * passes false and runs only DisposeObject, and _disposed blocks a second run.
 */
using System;
namespace obroTia
{
    public abstract class DisposableObject : IDisposable
    {
        protected abstract void DisposeObject();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // The flag is set first, so a repeated or nested Dispose call skips both cleanup
                // steps.
                this._disposed = true;
                if (disposing)
                {
                    this.ReleaseManagedResources();
                }
                this.DisposeObject();
            }
        }

        protected virtual void ReleaseManagedResources()
        {
        }

        ~DisposableObject()
        {
            this.Dispose(false);
        }

        private bool _disposed;
    }

}

/*
 * Base class for the standard dispose pattern: subclasses override two hooks, and the IsDisposed
 * check lets each hook run at most once.
 */
using System;

namespace Alrivel.Menhir
{
    public class DisposableObject : IDisposable
    {
        ~DisposableObject()
        {
            Dispose(false);
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Managed cleanup runs only from Dispose, while unmanaged cleanup also runs from
                // the finalizer, where other managed objects may already have been finalized.
                DisposeManagedObjects();
            }

            DisposeUnmanagedObjects();

            IsDisposed = true;
        }

        protected virtual void DisposeManagedObjects()
        {
        }

        protected virtual void DisposeUnmanagedObjects()
        {
        }
    }
}

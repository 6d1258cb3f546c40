using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    /// <summary>
    /// Shows the wait cursor on a control for the lifetime of the object and restores the default
    /// cursor on Dispose, suiting a using block around a long operation.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private bool _disposed = false;
        private Control _control;

        public WaitCursor(Control control)
            : this(control, true)
        {
        }

        public WaitCursor(Control control, bool useParent)
        {
            // With useParent the cursor is set on the top-level ancestor, so it covers the whole
            // window rather than one control.
            if (useParent)
            {
                for (; control.Parent != null; control = control.Parent)
                {
                }
            }

            this._control = control;
            this._control.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// The finalizer path does not touch the control, so the cursor is reset only when Dispose
        /// is called.
        /// </summary>
        ~WaitCursor()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless after the first.
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this._control != null)
                    {
                        // This sets the default cursor rather than whatever cursor the control had
                        // before.
                        this._control.Cursor = Cursors.Default;
                    }
                }

                this._disposed = true;
            }
        }
    }
}

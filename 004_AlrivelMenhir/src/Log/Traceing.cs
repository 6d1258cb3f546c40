using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Log
{
    /// <summary>
    /// Holds the listeners in Trace utility.
    /// Traceユーティリティでのリスナを保持します。
    /// </summary>
    public class Traceing : IDisposable
    {
        // Fields

        private bool _disposed;
        private TraceListener _listener;


        // Constructor

        /// <summary>
        /// Initialize a new instance of the Traceing class.
        /// Tracingクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="listener">Listener.<br />リスナを指定します。</param>
        public Traceing(TraceListener listener)
        {
            _listener = listener;
            // Trace.Listeners is process-wide, so every Trace write in the process reaches this
            // listener until Dispose removes it.
            Trace.Listeners.Add(_listener);
        }

        /// <summary>
        /// Recover of instance is failure.
        /// マネージドフリーに失敗したインスタンスを回復します。
        /// </summary>
        ~Traceing()
        {
            Dispose(false);
        }


        // Public methods
		
        /// <summary>
        /// Releases the managed resources.
        /// マネージドリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        // Private methods

        private void Dispose(bool disposing)
        {
			if (!_disposed)
            {
				// Only an explicit Dispose removes and disposes the listener; the finalizer path
				// leaves it alone because it may already have been finalized.
				if (disposing)
                {
                    // The check makes Dispose work even after the listener was removed from the
                    // collection elsewhere.
                    if (Trace.Listeners.Contains(_listener)) Trace.Listeners.Remove(_listener);
                    _listener.Dispose();
                    _listener = null;
				}
				
                // Set on both paths, so a second Dispose does nothing.
                _disposed = true;
			}
		}
    }
}

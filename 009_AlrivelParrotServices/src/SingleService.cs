/*
 * Base for the three TCP services. Start runs the subclass's worker on a new thread and hands it a
 * single ServiceParams object. Stop signals that object and the listener the worker stored in it,
 * then waits for the thread.
 */
using System.Net.Sockets;
using System.Threading;

namespace Alrivel.ParrotServices
{
	internal abstract class SingleService
	{
		#region Protected Properties
		protected abstract ParameterizedThreadStart ThreadWorkerMethod
		{
			get;
		}
		#endregion
		#region Private Members
		private ServiceParams _params = new ServiceParams();
		private Thread _thread;
		#endregion
		#region Private Properties
		private bool ThreadIsRunning
		{
			get
			{
				return (_thread != null
					&& _thread.ThreadState != ThreadState.Aborted
					&& _thread.ThreadState != ThreadState.AbortRequested
					&& _thread.ThreadState != ThreadState.Unstarted
					&& _thread.ThreadState != ThreadState.Stopped);
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// A second Start first stops the old thread; the same ServiceParams is reused, which is
		/// why Aborting is cleared before the new thread starts.
		/// </summary>
		public virtual void Start()
		{
			// First check if previous instance of thread is running
			// and try to stop it
			if( _thread != null )
			{
				// Try stop
				this.Stop();
			}

			// Start new thread
			_params.Aborting = false;
			_thread = new Thread( this.ThreadWorkerMethod );
			_thread.Start( _params );
		}

		public virtual void Stop()
		{
			_params.Aborting = true;
			// Order matters: Aborting is set first, a suspended protector is woken so that Suspend
			// does not restart the listener, and stopping the listener breaks the blocked
			// AcceptSocket; the thread then gets 2 s before Abort.
			if( ( _params.Protector != null ) && _params.Protector.Suspended )
			{
				_params.Protector.Abort();
			}
			if ( _params.Listener != null )
			{
				_params.Listener.Stop();
			}
			if( this.ThreadIsRunning )
			{
				_thread.Join( 2000 );
				if( this.ThreadIsRunning )
				{
					_thread.Abort();
				}
			}
			_thread = null;
		}
		#endregion
		#region Nested Types
		internal class ServiceParams
		{
			#region Public Properties
			public bool Aborting { get; set; }
			public HackProtector Protector { get; set; }
			public TcpListener Listener
			{
				get;
				set;
			}
			#endregion
		}
		#endregion
	}
}

/*
 * Throttles a listener. Poll counts each answered connection and restarts the count after a quiet
 * gap. Once the count passes the limit, the service thread calls Suspend, which stops the listener
 * for a set time and then restarts it. SingleService.Stop can cut the pause short through Abort.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using Alrivel.Menhir.Log;
using Alrivel.ParrotServices.Properties;

namespace Alrivel.ParrotServices
{
    class HackProtector
    {
		#region Public Properties
		public bool Aborted
		{
			get;
			private set;
		}
		public bool Suspended
		{
			get;
			private set;
		}
		public bool Enabled
		{
			get;
			private set;
		}
		public TimeSpan AnswerPeriode
		{
			get;
			private set;
		}
		public int MaxAnswerCount
		{
			get;
			private set;
		}
		public TimeSpan SuspendTime
		{
			get;
			private set;
		}
		public int AnswerCounter
		{
			get;
			set;
		}
		public DateTime LastAnswer
		{
			get;
			set;
		}
		/// <summary>
		/// With the defaults (60 s period, limit 30), this becomes true on the 31st connection in a
		/// row that arrives less than 60 s after the one before.
		/// </summary>
		public bool MustSuspend
		{
			get
			{
				return (this.Enabled && this.AnswerCounter > this.MaxAnswerCount);
			}
		}
		#endregion
		#region Private Members
		private ManualResetEvent _resetEvent = new ManualResetEvent( false );
		#endregion

		#region ctor
		public HackProtector()
		{
			this.LastAnswer = DateTime.Now;
			this.AnswerCounter = 0;
			// All three settings must be positive; otherwise Poll does nothing and MustSuspend
			// stays false.
			this.Enabled = (
				( Settings.Default.HackProtectionAnswerPeriode > 0 )
				&& ( Settings.Default.HackProtectionMaxAnswerCount > 0 )
				&& ( Settings.Default.HackProtectionSuspendTime > 0 ) );
			if( this.Enabled )
			{
				this.AnswerPeriode = TimeSpan.FromSeconds( Settings.Default.HackProtectionAnswerPeriode );
				this.MaxAnswerCount = Settings.Default.HackProtectionMaxAnswerCount;
				this.SuspendTime = TimeSpan.FromSeconds( Settings.Default.HackProtectionSuspendTime );
			}
		}
		#endregion
		#region Public Methods
		public void Suspend(TcpListener listener, string serviceName)
		{
			listener.Stop();
			TraceLog.Warning( "Alrivel:{0}: Suspended because of Hacker-Injection", serviceName );
			this.Suspended = true;
			// Returns early when Abort or Resume sets the event; with the default 300 s it waits
			// 300000 ms.
			this._resetEvent.WaitOne( (int)this.SuspendTime.TotalMilliseconds );
			this.Suspended = false;
			// After Abort, the listener stays stopped and the event stays set, and the worker then
			// leaves its loop because Aborting is already true.
			if( !this.Aborted )
			{
				this._resetEvent.Reset();
				this.LastAnswer = DateTime.Now;
				this.AnswerCounter = 0;
				listener.Start();
				TraceLog.Information( "Alrivel:{0}: Re-Started listener", serviceName );
			}
		}
		public void Resume()
		{
			this._resetEvent.Set();
		}
		public void Abort()
		{
			this.Aborted = true;
			this._resetEvent.Set();
		}
		public void Poll()
		{
			if( this.Enabled )
			{
				// The counter restarts only after a gap of at least AnswerPeriode, so steady
				// traffic with shorter gaps keeps adding up.
				if( ( DateTime.Now - this.LastAnswer ) >= this.AnswerPeriode )
				{
					this.AnswerCounter = 0;
				}
				this.LastAnswer = DateTime.Now;
				this.AnswerCounter++;
			}
		}
		#endregion
    }
}

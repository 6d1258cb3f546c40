using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt eine Live-Protokollierung für Tracings zur Verfügung.</para>
	/// <para>Provides a live log for tracings.</para>
	/// </summary>
	public class LiveTraceProtocol : IDisposable {
		/// <summary>
		/// The lock is static, so all instances share it.
		/// </summary>
		private static readonly Object _padlock = new object();

		private bool _disposed;
		private LiveTraceListener _listener = new LiveTraceListener();
		private List<Action<string>> _informers = new List<Action<string>>();
		private List<string> _protocol = new List<string>();

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		public LiveTraceProtocol() {
			// Registration in Trace.Listeners is process-wide. While registered, the listener's
			// event keeps this object reachable, so the finalizer cannot run first; Dispose is the
			// way to unregister.
			Trace.Listeners.Add(this._listener);
			this._listener.OnTrace += this.Listener_OnTrace;
		}

		/// <summary>
		/// <para>Fügt eine zu informierende Aktion hinzu.</para>
		/// <para>Adds a action to inform.</para>
		/// </summary>
		/// <param name="informer">
		/// <para>Gibt die hinzuzufügende zu informierende Aktion an.</para>
		/// <para>Specifies the action to inform that should be added.</para>
		/// </param>
		public void AddInformer(Action<string> informer) {
			lock (_padlock) {
				this._informers.Add(informer);
			}
		}

		/// <summary>
		/// <para>Entfernt eine zu informierende Aktion.</para>
		/// <para>Removes a action to inform.</para>
		/// </summary>
		/// <param name="informer">
		/// <para>Gibt die zu entfernende zu informierende Aktion an.</para>
		/// <para>Specifies the action to inform that should be removed.</para>
		/// </param>
		public void RemoveInformer(Action<string> informer) {
			lock (_padlock) {
				this._informers.Remove(informer);
			}
		}

		/// <summary>
		/// <para>Entfernt alle zu informierenden Aktionen.</para>
		/// <para>Removes all the actions to inform.</para>
		/// </summary>
		public void ClearInformers() {
			lock (_padlock) {
				this._informers.Clear();
			}
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung für das Event des Trace-Listeners.</para>
		/// <para>Provides a method for Trace-Listener-Event.</para>
		/// </summary>
		/// <param name="sender">
		/// <para>Gibt den Inhaber des Events an.</para>
		/// <para>Specifies the owner of the event.</para>
		/// </param>
		/// <param name="e">
		/// <para>Gibt weitere Variablen des Trace-Listener-Zeitpunkts an.</para>
		/// <para>Specifies other Trace-Listener-Time point variables.</para>
		/// </param>
		private void Listener_OnTrace(object sender, LiveTraceListener.LiveTraceEventArgs e) {
			// AppendDateTime is read per message, so changing it affects only later entries.
			string message = this.AppendDateTime ? string.Format("{0:dd.MM.yyyy HH:mm:ss} : {1}", DateTime.Now, e.Message) : e.Message;

			// Informieren falls bewusst
			Action<string>[] informers;
			lock (_padlock) {
				informers = this._informers.ToArray();
			}
			foreach (Action<string> informer in informers) {
				// Informers run on the tracing thread before the message is stored, and outside
				// the lock.
				informer?.Invoke(message);
			}
			// Anhängen an Liste
			lock (_padlock) {
				// Entries are only ever appended in this class, so the protocol grows for the
				// object's lifetime.
				this._protocol.Add(message);
			}
		}

		/// <summary>
		/// <para>Stellt den Destruktor dieser Klasse zur Verfügung.</para>
		/// <para>Provides the destructor of this class.</para>
		/// </summary>
		~LiveTraceProtocol() {
			// The finalizer passes false, which only sets the flag and leaves Trace.Listeners
			// untouched.
			Dispose(false);
		}

		/// <summary>
		/// <para>Gibt den oder setzt den Wert, der Angibt ob der Zeitstempel an die Nachricht angehängt wird.</para>
		/// <para>Gets or sets the value wether or not the timestamp is appended to the message.</para>
		/// </summary>
		public bool AppendDateTime { get; set; }

		/// <summary>
		/// <para>Gibt die Liste aller Tracing-Nachrichten.</para>
		/// <para>Gets the list of all the tracing messages, as a copy taken under the lock.</para>
		/// </summary>
		public List<string> Protocol { get { lock (_padlock) { return new List<string>(this._protocol); } } }

		/// <summary>
		/// <para>Gibt einen vollständigen Tracing-Bericht als Text.</para>
		/// <para>Gets a complete tracing report as text.</para>
		/// </summary>
		/// <param name="lastEntryCount">
		/// <para>
		/// Gibt einen
		/// <see cref="Nullable{T}"/>
		/// für die maximale Anzahl an Einträgen, startend bei hinzugefügten Einträgen mit höchster Aktualität, an.
		/// </para>
		/// <para>
		/// Specifies a
		/// <see cref="Nullable{T}"/>
		/// for the maximal entry count starting from added entries of highest actuality.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>Der vollständige Tracing-Bericht als Text.</para>
		/// <para>The complete tracing report as text.</para>
		/// </returns>
		public string ProtocolAsString(int? lastEntryCount = null) {
			StringBuilder builder = new StringBuilder();
			lock (_padlock) {
				if (lastEntryCount.HasValue) {
					// Reverse yields newest first: entries A, B, C with count 2 give C then B.
					// ToList forces the lazy Select to run while the lock is held. A negative
					// count gives an empty report.
					Enumerable.Reverse(this._protocol).Take(lastEntryCount.Value).Select(x => builder.AppendLine(x)).ToList();
				}
				else {
					// ToList runs the Select so that the lines are appended inside the lock.
					this._protocol.Select(x => builder.AppendLine(x)).ToList();
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// <para>Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.</para>
		/// <para>Performs application-specific tasks associated with freeing, releasing, or resetting unmanaged resources.</para>
		/// </summary>
		public void Dispose() {
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			// Check to see if Dispose has already been called.
			if (!this._disposed) {
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing) {
					// Remove listener
					Trace.Listeners.Remove(this._listener);
					// The OnTrace subscription stays, but the listener is no longer in
					// Trace.Listeners.
					this._listener = null;
				}
				// Note disposing has been done.
				this._disposed = true;
			}
		}
	}
}

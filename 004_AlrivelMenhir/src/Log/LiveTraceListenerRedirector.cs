using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt Methoden und Eigenschaften zur Verfügung für einen TraceListner.</para>
	/// <para>Provides methods and properties for a TraceListner.</para>
	/// </summary>
	public class LiveTraceListenerRedirector : TraceListener {
		private readonly SynchronizationContext _syncContext;
		private readonly Action<string> _redirect;
		private readonly string[] _categoryFilters;
		private readonly bool _cropCategory;

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		/// <param name="redirect">
		/// <para>Gibt die Aktion der Umleitung dieses Listeners an.</para>
		/// <para>Specifies the redirection action of this listener.</para>
		/// </param>
		/// <param name="syncContext">
		/// <para>
		/// Gibt den
		/// <see cref="SynchronizationContext"/>
		/// für die Umleitung an.
		/// </para>
		/// <para>
		/// Specifies the
		/// <see cref="SynchronizationContext"/>
		/// to redirect.
		/// </para>
		/// </param>
		/// <param name="categoryFilters">
		/// <para>Gibt die auszufilternden Kategorien an.</para>
		/// <para>Specifies the categories to filter.</para>
		/// </param>
		/// <param name="cropCategory">
		/// <c>True</c>
		/// wenn die Kategorie mit umgeleitet wird. Andernfalls
		/// <c>False</c>
		/// .
		/// </param>
		public LiveTraceListenerRedirector(Action<string> redirect, SynchronizationContext syncContext = null, string[] categoryFilters = null, bool cropCategory = false) {
			this._redirect = redirect;
			this._syncContext = syncContext;
			this._categoryFilters = categoryFilters;
			this._cropCategory = cropCategory;
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Umleitung der Ausgabe.</para>
		/// <para>Provides an overridden method for redirecting the output.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die umzuleitende Nachricht an.</para>
		/// <para>Specifies the message to redirect.</para>
		/// </param>
		public override void Write(string message) {
			Redirect(message);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Umleitung der Ausgabe und einer Zeilenschaltung.</para>
		/// <para>Provides an overridden method for redirecting the output and a new line.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die umzuleitende Nachricht an.</para>
		/// <para>Specifies the message to redirect.</para>
		/// </param>
		public override void WriteLine(string message) {
			// WriteLine adds no line break, so both calls forward the same text.
			Redirect(message);
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung für die Umleitung der Trace-Ausgabe.</para>
		/// <para>Provides a method for redirecting the Trace-Listener output.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die umzuleitenden Nachrichten an.</para>
		/// <para>Specifies the message to redirect.</para>
		/// </param>
		private void Redirect(string message) {
			// no redirect
			if (this._redirect == null) {
				return;
			}

			// Filtering applies only when at least one filter is non-empty; otherwise every
			// message is forwarded unchanged.
			if (this._categoryFilters?.Any(x => !string.IsNullOrEmpty(x)) == true) {
				// The first filter that prefixes the message wins. An empty entry matches every
				// message, and if it comes before a real match the result is empty and the message
				// is dropped.
				string activeFilter = this._categoryFilters.FirstOrDefault(x => message.StartsWith(x));
				if (string.IsNullOrEmpty(activeFilter)) {
					return;
				}
				if (this._cropCategory) {
					// Example: filter Error and message "Error: disk full" give "disk full". Trim
					// also strips spaces and colons at the end of the message.
					message = message.Substring(activeFilter.Length).Trim(' ', ':');
				}
			}

			if (this._syncContext != null) {
				// Post is asynchronous: the redirect runs later on the context and this call
				// returns first.
				this._syncContext.Post(state => { this._redirect(message); }, null);
			}
			else {
				this._redirect(message);
			}
		}
	}
}

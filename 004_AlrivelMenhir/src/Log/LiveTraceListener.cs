using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt einen TraceListener mit zusätzlichem Event zur Verfügung.</para>
	/// <para>Provides a TraceListener, which supports an additional event.</para>
	/// </summary>
	public class LiveTraceListener : TraceListener {
		/// <summary>
		/// <para>Stellt einen Handler zur Verfügung für die Live Trace Daten.</para>
		/// <para>Provides a handler for the live informations of TraceListeners.</para>
		/// </summary>
		/// <param name="sender">
		/// <para>Das Objekt von dem das Event stammt.</para>
		/// <para>The object that emited the event.</para>
		/// </param>
		/// <param name="e">
		/// <para>Das Live Event Objekt mit seinen Daten.</para>
		/// <para>The live event data.</para>
		/// </param>
		public delegate void LiveTraceHandler(object sender, LiveTraceEventArgs e);
		/// <summary>
		/// <para>Wird ausgelöst wenn der Trace-Listener geschrieben wird.</para>
		/// <para>Invoked when the Trace-Listener is written to.</para>
		/// </summary>
		public event LiveTraceHandler OnTrace;

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Ausgabe des Traces.</para>
		/// <para>Provides an overridden method for output of the trace.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message for the output.</para>
		/// </param>
		public override void Write(string message) {
			// Handlers run synchronously on the tracing thread, and with no subscriber the message
			// is dropped. Write raises the event with isOneLine false.
			this.OnTrace?.Invoke(this, new LiveTraceEventArgs(message, false));
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Ausgabe des Traces und einer Zeilenschaltung.</para>
		/// <para>Provides an overridden method for output of the trace and a new line.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message for the output.</para>
		/// </param>
		public override void WriteLine(string message) {
			// WriteLine passes true and adds no line break to the message, so subscribers can only
			// tell the two calls apart by IsOneLine.
			this.OnTrace?.Invoke(this, new LiveTraceEventArgs(message, true));
		}

		/// <summary>
		/// <para>Stellt einige Argumente zur Verfügung für den Handler des LiveTrace Events.</para>
		/// <para>Provides some arguments for the handler of the LiveTrace-Event.</para>
		/// </summary>
		public class LiveTraceEventArgs : EventArgs {
			/// <summary>
			/// <para>Gibt die Nachricht an.</para>
			/// <para>Gets the message.</para>
			/// </summary>
			public string Message { get; } = string.Empty;

			/// <summary>
			/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
			/// <para>Initializes a new instance of this class.</para>
			/// </summary>
			/// <param name="message">
			/// <para>Gibt die Nachricht des Events an.</para>
			/// <para>Specifies the message of the event.</para>
			/// </param>
			/// <param name="isOneLine">
			/// <para>Gibt an ob die Zeilenschaltung simuliert wurde.</para>
			/// <para>Specifies whether the newline was simulated.</para>
			/// </param>
			public LiveTraceEventArgs(string message, bool isOneLine) {
				// The constructor always assigns, so a null message stays null despite the
				// empty-string initializer.
				this.Message = message;
				this.IsOneLine = isOneLine;
			}

			/// <summary>
			/// <para>Gibt an ob die Zeilenschaltung simuliert wurde.</para>
			/// <para>Gets whether the newline was simulated.</para>
			/// <para>-----</para>
			/// <para>WriteLine - simulierter TraceListener</para>
			/// <para>True    - folgt auf Write</para>
			/// <para>False   - folgt auf WriteLine</para>
			/// </summary>
			public bool IsOneLine { get; }
		}
	}
}

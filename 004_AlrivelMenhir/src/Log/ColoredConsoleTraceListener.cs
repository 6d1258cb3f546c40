using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt einen TraceListener zur Verfügung für farbige Trace Ausgaben auf die Konsole.</para>
	/// <para>Provides a TraceListener for the coloured Trace output to the console.</para>
	/// </summary>
	public class ColoredConsoleTraceListener : TraceListener {
		private readonly bool _autoDateTimeStamp;
		private readonly bool _useErrorStream;
		/// <summary>
		/// <para>Gibt eine Liste der aktiven Kategorien des Trace-Listeners.</para>
		/// <para>Gets a list of active levels of the Trace-Listener.</para>
		/// </summary>
		public List<TraceLog.TraceCategory> ActiveLogEntries { get; private set; }

		/// <summary>
		/// <para>Gibt die Standard-Farbe zurück, welche die Konsole verwendet.</para>
		/// <para>Gets or the standard-color which is used by the console.</para>
		/// </summary>
		/// <value>
		/// <para>Die Standard-Farbe und der Ausgangspunkt. ~ <see cref="Console.ForegroundColor"/></para>
		/// <para>The standard-color and the starting point. ~ <see cref="Console.ForegroundColor"/></para>
		/// </value>
		public ConsoleColor DefaultColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für die Kategorie Verbose an.</para>
		/// <para>Gets or set the color for the category Verbose.</para>
		/// </summary>
		public ConsoleColor VerboseColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für die Kategorie Information an.</para>
		/// <para>Gets or set the color for the category Information.</para>
		/// </summary>
		public ConsoleColor InformationColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für die Kategorie Success an.</para>
		/// <para>Gets or set the color for the category Success.</para>
		/// </summary>
		public ConsoleColor SuccessColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für die Kategorie Warning an.</para>
		/// <para>Gets or set the color for the category Warning.</para>
		/// </summary>
		public ConsoleColor WarningColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für die Kategorie Error an.</para>
		/// <para>Gets or set the color for the category Error.</para>
		/// </summary>
		public ConsoleColor ErrorColor { get; set; }

		/// <summary>
		/// <para>Gibt die Farbe für Fails an.</para>
		/// <para>Gets or set the color for the category Fail.</para>
		/// </summary>
		public ConsoleColor FailColor { get; set; }
		/// <summary>
		/// <para>Gibt ein Wörterbuch mit Zuordnungen von Kategorie zu Farbe an.</para>
		/// <para>Gets a dictionary of color for category.</para>
		/// </summary>
		public Dictionary<string, ConsoleColor> ColorCategory { get; set; }

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		public ColoredConsoleTraceListener()
			: this(new[] { TraceLog.TraceCategory.Error, TraceLog.TraceCategory.Warning, TraceLog.TraceCategory.Information, TraceLog.TraceCategory.Success }) {
		}

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		/// <param name="activeEntries">
		/// <para>Gibt ein Array der aktiven Kategorien des Trace-Listeners an.</para>
		/// <para>Specifies an array of active categories of the Trace-Listener.</para>
		/// </param>
		public ColoredConsoleTraceListener(params TraceLog.TraceCategory[] activeEntries)
			: this(false, true) {
			// This constructor always writes to standard output with a time stamp, and the
			// parameterless one leaves out Verbose and Debug. A null array leaves ActiveLogEntries
			// null, which disables category filtering.
			this.ActiveLogEntries = activeEntries == null ? null : new List<TraceLog.TraceCategory>(activeEntries);
		}

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		/// <param name="useErrorStream">
		/// <c>True</c>
		/// für das standardmäßige Fehlerausgabestream. Andernfalls
		/// <c>false</c>
		/// .
		/// </param>
		/// <param name="autoDateTimeStamp">
		/// <c>True</c>
		/// für eine automatische Datumsauszeichnung vor dem Ausdruck. Andernfalls
		/// <c>false</c>
		/// .
		/// </param>
		public ColoredConsoleTraceListener(bool useErrorStream, bool autoDateTimeStamp) {
			// The console colour at construction becomes the colour every write restores, so a
			// colour changed later by other code is overwritten after the next write.
			this.DefaultColor = Console.ForegroundColor;
			this.VerboseColor = ConsoleColor.Gray;
			this.InformationColor = ConsoleColor.DarkGray;
			this.SuccessColor = ConsoleColor.DarkGreen;
			this.WarningColor = ConsoleColor.DarkYellow;
			this.ErrorColor = ConsoleColor.DarkRed;
			this.FailColor = ConsoleColor.Red;
			this.ColorCategory = new Dictionary<string, ConsoleColor>();

			this._autoDateTimeStamp = autoDateTimeStamp;
			this._useErrorStream = useErrorStream;
		}
		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbige Fehlerinformation auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which prints the coloured error information to console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message for the output.</para>
		/// </param>
		public override void Fail(string message) {
			// Fail output uses FailColor and skips the category filter, since it does not pass
			// through Write(string, string).
			WriteLine(message, FailColor);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbige Fehlerinformation und die Detailmeldung auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method for printing the coloured error information and the detailed message to console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message for the output.</para>
		/// </param>
		/// <param name="detailMessage">
		/// <para>Gibt die Detailmeldung an.</para>
		/// <para>Specifies the detailed message.</para>
		/// </param>
		public override void Fail(string message, string detailMessage) {
			WriteLine(string.Format("{0}: {1}", message, detailMessage), FailColor);
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung, welche die farbigen Daten mit automatischem Datumsstempel und dem angegebenen Zeilenabschluss schreibt.</para>
		/// <para>Provides a method which writes the coloured data with automatic date stamp and the specified terminator.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die auszugebenden Daten an.</para>
		/// <para>Specifies the data for the output.</para>
		/// </param>
		/// <param name="color">
		/// <para>Gibt die dazugehörige Farbe an.</para>
		/// <para>Specifies the corresponding color.</para>
		/// </param>
		private void WriteLine(object data, ConsoleColor color) {
			// Write date only if requested
			if (this._autoDateTimeStamp) {
				// The stamp uses DateTime.Now.ToString(), so its format follows the current
				// culture.
				data = string.Format("{0}: {1}", DateTime.Now.ToString(), data);
			}
			this.Write(data, color);
			// The line break goes through Write(string) with no colour, so only the data itself is
			// coloured.
			this.Write(Environment.NewLine);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Nachrichten mit Kategorie und Datumsstempel und dem angegebenen Zeilenabschluss auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes coloured messages with category and date stamp and the specified terminator to the console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message to output.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die auszugebende Kategorie an.</para>
		/// <para>Specifies the category to output.</para>
		/// </param>
		public override void WriteLine(string message, string category) {
			// Write date only if requested
			if (this._autoDateTimeStamp) {
				message = string.Format("{0}: {1}", DateTime.Now.ToString(), message);
			}
			// Two line breaks are appended, leaving an empty line after each entry. The category
			// decides both colour and filtering.
			Write(message + Environment.NewLine + Environment.NewLine, category);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbige Nachricht mit Datumsstempel und dem angegebenen Zeilenabschluss auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes the colored message with date stamp and the specified terminator to the console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message to output.</para>
		/// </param>
		public override void WriteLine(string message) {
			// Write date only if requested
			if (this._autoDateTimeStamp) {
				message = string.Format("{0}: {1}", DateTime.Now.ToString(), message);
			}
			// Without a category the text is neither filtered nor given a category colour.
			Write(message + Environment.NewLine + Environment.NewLine);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Daten mit dem angegebenen Zeilenabschluss an die Konsole schreibt.</para>
		/// <para>Provides an overriden method which writes the coloured data with the specified terminator to the console.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die auszugebenden Daten an.</para>
		/// <para>Specifies the data to output.</para>
		/// </param>
		public override void WriteLine(object data) {
			if (data != null)
				WriteLine(data.ToString());
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Daten und die Kategorie mit dem angegebenen Zeilenabschluss an die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes the coloured data and the category with the specified terminator to the console.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die auszugebenden Daten an.</para>
		/// <para>Specifies the data to output.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die auszugebende Kategorie an.</para>
		/// <para>Specifies the category to output.</para>
		/// </param>
		public override void WriteLine(object data, string category) {
			if (data != null)
				WriteLine(data.ToString(), category);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Daten auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes colored data to the console.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die auszugebenden Daten an.</para>
		/// <para>Specifies the data to output.</para>
		/// </param>
		public override void Write(object data) {
			if (data != null)
				Write(data.ToString());
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Daten auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes colored data to the console.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die auszugebenden Daten an.</para>
		/// <para>Specifies the data to output.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die auszugebende Kategorie an.</para>
		/// <para>Specifies the category to output.</para>
		/// </param>
		public override void Write(object data, string category) {
			if (data != null)
				Write(data.ToString(), category);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Nachrichten auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes colored message to the console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message to output.</para>
		/// </param>
		public override void Write(string message) {
			// The casts select the private colour overload. A bare null would bind to the public
			// Write(string, string) and go through category handling.
			Write((object)message, (ConsoleColor?)null);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die farbigen Nachrichten und die Kategorie auf die Konsole schreibt.</para>
		/// <para>Provides an overridden method which writes colored messages and the category to the console.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die auszugebende Nachricht an.</para>
		/// <para>Specifies the message to output.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die auszugebende Kategorie an.</para>
		/// <para>Specifies the category to output.</para>
		/// </param>
		public override void Write(string message, string category) {
			ConsoleColor? foreColor = null;
			// The translated category drives both the colour choice and the filter below.
			TraceLog.TraceCategory traceCategory = TraceLog.TranslateCategory(category);

			// Is color defined by user?
			if (!string.IsNullOrEmpty(category) && ColorCategory.ContainsKey(category)) {
				foreColor = ColorCategory[category];
			}
			// No user color defined
			if (!foreColor.HasValue) {
				switch (traceCategory) {
					case TraceLog.TraceCategory.Error:
						foreColor = ErrorColor;
						break;
					case TraceLog.TraceCategory.Warning:
						foreColor = WarningColor;
						break;
					case TraceLog.TraceCategory.Information:
						foreColor = InformationColor;
						break;
					case TraceLog.TraceCategory.Success:
						foreColor = SuccessColor;
						break;
					case TraceLog.TraceCategory.Verbose:
					case TraceLog.TraceCategory.Debug:
						foreColor = VerboseColor;
						break;
				}
				// Categories outside the switch keep a null colour and print without a colour
				// change.
			}
			// Every category is filtered, user-coloured or not. A null list lets every category
			// through, while an empty list suppresses all of them.
			if (ActiveLogEntries != null && !ActiveLogEntries.Contains(traceCategory)) {
				return;
			}
			Write(message, foreColor);
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung, welche die farbigen Daten mit gewünschten Farben auf dem aktuellen Trace-Listenerstream schreibt.</para>
		/// <para>Provides a method which writes the coloured data with the wanted color to the current Trace-Listenerstream.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die zu schreibenden Daten an.</para>
		/// <para>Specifies the data to write.</para>
		/// </param>
		/// <param name="foreColor">
		/// <para>Gibt die gewünschte Farbe an.</para>
		/// <para>Specifies the desired color.</para>
		/// </param>
		private void Write(object data, ConsoleColor? foreColor) {
			// Write with specified color
			if (foreColor.HasValue) {
				// Console.ForegroundColor is process-wide. After writing it is set back to
				// DefaultColor whether or not a colour was applied here.
				Console.ForegroundColor = foreColor.Value;
			}
			(this._useErrorStream ? Console.Error : Console.Out).Write(data.ToString());
			// Write with ordinary color
			Console.ForegroundColor = this.DefaultColor;
		}
	}
}

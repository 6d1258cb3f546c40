using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Stellt eine überschreibbare Basisklasse für Log-Trace-Binder zur Verfügung.</para>
	/// <para>Provides an overridable base class for Log-Trace-Binder.</para>
	/// </summary>
	public abstract class LogTraceListenerBase : TraceListener {
		/// <summary>
		/// The lock is static, so opening, rolling and writing are serialized across all instances
		/// and subclasses.
		/// </summary>
		private static readonly Object _padlock = new object();
		private string _logFilePath;
		private string _fullLogFileName;

		/// <summary>
		/// <para>Gibt an ob es einen geöffneten Writer gibt.</para>
		/// <para>Gets whether there is a open writer.</para>
		/// </summary>
		protected abstract bool HasWriter { get; }

		/// <summary>
		/// <para>Stellt eine abstrakte Methode zur Verfügung für das Öffnen der vom Writer verwendeten Datei.</para>
		/// <para>Provides an abstract method to open the file used by the writer.</para>
		/// </summary>
		/// <param name="file">
		/// <para>Gibt die/den zu öffnende Datei/Pfad an.</para>
		/// <para>Specifies the file/path to open.</para>
		/// </param>
		/// <returns>
		/// <para>
		/// <c>True</c>
		/// falls die Datei geöffnet wird. Andernfalls
		/// <c>false</c>
		/// .
		/// </para>
		/// <para>
		/// <c>True</c>
		/// if the file will be opened. Otherwise
		/// <c>false</c>
		/// .
		/// </para>
		/// </returns>
		protected abstract bool OpenOrCreateSource(string file);

		/// <summary>
		/// <para>Stellt eine abstrakte Methode zur Verfügung für das Schließen des Trace-List1eners.</para>
		/// <para>Provides an abstract method to close the Trace-Listener.</para>
		/// </summary>
		protected abstract void CloseSource();

		/// <summary>
		/// <para>Stellt eine abstrakte Methode zur Verfügung für das Schreibern und Leerer des vom Writer verwendeten Datenstromes.</para>
		/// <para>Provides an abstract method to write and flush the datastream used by the writer.</para>
		/// </summary>
		/// <param name="time">
		/// <para>Gibt die Zeit zum Schreiben an.</para>
		/// <para>Specifies the time to write.</para>
		/// </param>
		/// <param name="traceCategory">
		/// <para>Gibt die zu schreibende Kategorie an.</para>
		/// <para>Specifies the category to write.</para>
		/// </param>
		/// <param name="message">
		/// <para>Gibt die zu schreibende Nachricht an.</para>
		/// <para>Specifies the message to write.</para>
		/// </param>
		protected abstract void WriteAndFlush(string time, TraceLog.TraceCategory traceCategory, string message);

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		/// <param name="activeEntries">
		/// <para>Gibt ein Array von o:TraceToolCategory's an.</para>
		/// <para>Specifies an array of o:TraceToolCategory's.</para>
		/// </param>
		protected LogTraceListenerBase(params TraceLog.TraceCategory[] activeEntries)
			: this(null, activeEntries) {
		}

		/// <summary>
		/// <para>Initialisiert eine neue Instanz dieser Klasse.</para>
		/// <para>Initializes a new instance of this class.</para>
		/// </summary>
		/// <param name="logFilePath">
		/// <para>Gibt den Speicherort der Datei an.</para>
		/// <para>Specifies the file path.</para>
		/// </param>
		/// <param name="activeEntries">
		/// <para>Gibt ein Array von o:TraceToolCategory's an.</para>
		/// <para>Specifies an array of o:TraceToolCategory's.</para>
		/// </param>
		protected LogTraceListenerBase(string logFilePath, params TraceLog.TraceCategory[] activeEntries) {
			// Defaults are set before LogFilePath so that the lazy getter can use FolderName.
			this.FolderName = "Logs";
			this.NamePrefix = "Log";
			this.Extension = "log";
			// CurrentDay starts at the construction date; the first write on a later day rolls to
			// a new file.
			this.CurrentDay = DateTime.Today;

			// A null or empty path is resolved on the first read of LogFilePath.
			this.LogFilePath = logFilePath;
			// A null or empty list disables category filtering here, unlike
			// ColoredConsoleTraceListener, where an empty list suppresses everything.
			this.ActiveLogEntries = activeEntries == null ? null : new List<TraceLog.TraceCategory>(activeEntries);
		}

		/// <summary>
		/// <para>Gibt oder setzt den Wert ob die Datei beschädigt ist.</para>
		/// <para>Gets or sets the value whether or not the file damaged.</para>
		/// </summary>
		public bool IsDamaged { get; private set; }
		/// <summary>
		/// <para>Gibt oder setzt den Ordnernamen der Logs als nur den reinen Ordnernamen, ohne den Pfad.</para>
		/// <para>Gets or sets the logs folder name as only the clean foldername, without the path.</para>
		/// </summary>
		public string FolderName { get; set; }

		/// <summary>
		/// <para>Gibt oder setzt den Name des Prefix von neuen Logs.</para>
		/// <para>Gets or sets the name of the prefix of new logs.</para>
		/// </summary>
		public string NamePrefix { get; set; }

		/// <summary>
		/// <para>Gibt oder setzt die Endung der neuen Logs.</para>
		/// <para>Gets or sets the extension of new logs.</para>
		/// </summary>
		public string Extension { get; set; }

		/// <summary>
		/// <para>Gibt das aktuelle Datum an.</para>
		/// <para>Gets the current date.</para>
		/// </summary>
		public DateTime CurrentDay { get; protected set; }

		/// <summary>
		/// <para>Gibt eine Liste der aktiven Kategorien des Trace-Listeners.</para>
		/// <para>Gets a list of active levels of the Trace-Listener.</para>
		/// </summary>
		public List<TraceLog.TraceCategory> ActiveLogEntries { get; private set; }

		/// <summary>
		/// <para>Gibt oder setzt den Speicherort der Log-Dateien.</para>
		/// <para>Gets or sets the location of the log files.</para>
		/// </summary>
		public string LogFilePath {
			get {
				// Pfad wird beim ersten Zugriff unter Sperre gesetzt, damit er nicht zweimal gesetzt wird
				if (string.IsNullOrEmpty(this._logFilePath)) {
					// FolderName is read only when the path is first resolved. Changing it later
					// has no effect unless LogFilePath is set back to null or empty.
					lock (_padlock) {
						string basePath = AssemblyHelper.GetAppDataPath(Environment.SpecialFolder.CommonApplicationData, false);
						this._logFilePath = IOManager.PathCombine(basePath, this.FolderName);
					}
				}
				return this._logFilePath;
			}
			set {
				// Setting null or empty makes the next read derive the default path again.
				this._logFilePath = value;
			}
		}

		/// <summary>
		/// <para>Gibt den vollständigen Namen der Log-Datei des Privatfelds (der im Trace-Archiv verwendet wird) als Pfad.</para>
		/// <para>Gets the full name of the log file of the private field (which is used in the trace archive) as a path.</para>
		/// </summary>
		public string FullLogFileName {
			get {
				return this._fullLogFileName;
			}
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung welche den Trace-Listener schließt.</para>
		/// <para>Prvides an overridden method which closes the Trace-Listener.</para>
		/// </summary>
		/// <param name="disposing">
		/// <para>Gibt an das die Klasse zuvor verloren gegeangen ist.</para>
		/// <para>Specifies that the class got lost previously.</para>
		/// </param>
		protected override void Dispose(bool disposing) {
			// Close runs after the base disposal, so CloseSource can be reached from both Close
			// and Dispose and may be called on a source that is already closed.
			base.Dispose(disposing);
			Close();
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung welche den Trace-Listener schließt.</para>
		/// <para>Prvides a method which closes the Trace-Listener.</para>
		/// </summary>
		public override void Close() {
			// Schließen
			CloseWriter();
			// Basismethode
			base.Close();
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung für das Öffnen der vom Writer verwendeten Datei.</para>
		/// <para>Provides a method to open the file used by the writer.</para>
		/// </summary>
		private void OpenWriter() {
			lock (_padlock) {
				// <Logs>/<Jahr>.<Monat>/<Prefix>_<Datum>_<Zähler>.<Endung>
				string logDatePath = Path.Combine(this.LogFilePath, $"{DateTime.Today:yyyy}.{DateTime.Today:MM}");
				IOManager.EnsureDirectoryExists(logDatePath);
				// The counter picks the first unused number, so every opening starts a new file
				// instead of appending: a second opening on the same day writes _2, a third _3.
				ushort count = 1;
				string logFile = Path.Combine(logDatePath, $"{this.NamePrefix}_{DateTime.Today:yyyyMMdd}_{count}.{this.Extension}");

				while (File.Exists(logFile)) {
					logFile = Path.Combine(logDatePath, $"{this.NamePrefix}_{DateTime.Today:yyyyMMdd}_{++count}.{this.Extension}");
				}
				// FullLogFileName changes only when the subclass reports success; otherwise it
				// keeps the previous file name.
				if (this.OpenOrCreateSource(logFile)) {
					this._fullLogFileName = logFile;
				}
			}
		}

		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung für das Schließen der im Writer verwendeten Datei.</para>
		/// <para>Provides a method to close the file used by the writer.</para>
		/// </summary>
		private void CloseWriter() {
			lock (_padlock) {
				this.CloseSource();
			}
		}

		#region Overrides
		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Archivierung der Fehler-Logs.</para>
		/// <para>Provides an overridden method for archiving the error logs.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierender Fehler-Nachricht an.</para>
		/// <para>Specifies the error message to be archived.</para>
		/// </param>
		public override void Fail(string message) {
			// Fail entries are logged as Error and remain subject to the category filter.
			WriteEntry(message, TraceLog.TraceCategory.Error);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung für die Archivierung der Fehler-Logs und der Detail-Nachrichten der Fehler-Logs.</para>
		/// <para>Provides an overridden method for archiving the error logs and the detail message of error logs.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierender Fehler-Nachricht an.</para>
		/// <para>Specifies the error message to be archived.</para>
		/// </param>
		/// <param name="detailMessage">
		/// <para>Gibt die zu archivierenden Detailfehler-Nachricht an.</para>
		/// <para>Specifies the detail error message to be archived.</para>
		/// </param>
		public override void Fail(string message, string detailMessage) {
			// Message and detail form one entry, separated by a line break.
			WriteEntry($"{message}{Environment.NewLine}{detailMessage}", TraceLog.TraceCategory.Error);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Daten schreibt.</para>
		/// <para>Provides an overridden method that writes the passed data.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die zu archivierenden Daten an.</para>
		/// <para>Specifies the data to be archived.</para>
		/// </param>
		public override void Write(object data) {
			if (data != null)
				Write(data.ToString());
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebene Nachricht schreibt.</para>
		/// <para>Provides an overridden method that writes the passed message.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierende Nachricht an.</para>
		/// <para>Specifies the message to be archived.</para>
		/// </param>
		public override void Write(string message) {
			// Write and WriteLine without a category both log as Information, and each call
			// becomes its own entry.
			WriteEntry(message, TraceLog.TraceCategory.Information);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Daten mit der dazugehörigen Kategorie schreibt.</para>
		/// <para>Provides an overridden method that writes the passed data with the corresponding category.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die zu archivierenden Daten an.</para>
		/// <para>Specifies the data to be archived.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die zugehörige Kategorie an.</para>
		/// <para>Specifies the corresponding category.</para>
		/// </param>
		public override void Write(object data, string category) {
			if (data != null)
				Write(data.ToString(), category);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Nachrichten mit der dazugehörigen Kategorie schreibt.</para>
		/// <para>Provides an overridden method that writes the passed messages with the corresponding category.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierenden Nachrichten an.</para>
		/// <para>Specifies the messages to be archived.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die zugehörige Kategorie an.</para>
		/// <para>Specifies the corresponding category.</para>
		/// </param>
		public override void Write(string message, string category) {
			// The translated category decides the filtering and is passed on to WriteAndFlush.
			TraceLog.TraceCategory traceCategory = TraceLog.TranslateCategory(category);
			WriteEntry(message, traceCategory);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Daten schreibt.</para>
		/// <para>Provides an overridden method that writes the passed data.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die zu archivierenden Daten an.</para>
		/// <para>Specifies the data to be archived.</para>
		/// </param>
		public override void WriteLine(object data) {
			if (data != null)
				WriteLine(data.ToString());
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Nachrichten schreibt.</para>
		/// <para>Provides an overridden method that writes the passed messages.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierenden Nachrichten an.</para>
		/// <para>Specifies the messages to be archived.</para>
		/// </param>
		public override void WriteLine(string message) {
			WriteEntry(message, TraceLog.TraceCategory.Information);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Daten mit der dazugehörigen Kategorie schreibt.</para>
		/// <para>Provides an overridden method that writes the passed data with the corresponding category.</para>
		/// </summary>
		/// <param name="data">
		/// <para>Gibt die zu archivierenden Daten an.</para>
		/// <para>Specifies the data to be archived.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die zugehörige Kategorie an.</para>
		/// <para>Specifies the corresponding category.</para>
		/// </param>
		public override void WriteLine(object data, string category) {
			if (data != null)
				WriteLine(data.ToString(), category);
		}

		/// <summary>
		/// <para>Stellt eine überschriebene Methode zur Verfügung, welche die übergebenen Nachrichten mit der dazugehörigen Kategorie schreibt.</para>
		/// <para>Provides an overridden method that writes the passed messages with the corresponding category.</para>
		/// </summary>
		/// <param name="message">
		/// <para>Gibt die zu archivierenden Nachrichten an.</para>
		/// <para>Specifies the messages to be archived.</para>
		/// </param>
		/// <param name="category">
		/// <para>Gibt die zugehörige Kategorie an.</para>
		/// <para>Specifies the corresponding category.</para>
		/// </param>
		public override void WriteLine(string message, string category) {
			TraceLog.TraceCategory traceCategory = TraceLog.TranslateCategory(category);
			WriteEntry(message, traceCategory);
		}
		#endregion

		#region Helpers
		/// <summary>
		/// <para>Stellt eine Methode zur Verfügung für das Archivieren der Nachrichten unter Angabe der zugehörigen Logkategorie.</para>
		/// <para>Provides a method for archiving the messages by specifying the corresponding log entry.</para>
		/// </summary>
		/// <remarks>
		///		<para>
		///		Die Quelle wird neu geöffnet, wenn das Datum von 'heute' abweicht.
		///		Also Idealerweise einmal am Tag.
		///		</para>
		/// </remarks>
		/// <param name="message">
		/// <para>Gibt die zu archivierende Nachricht an.</para>
		/// <para>Specifies the message to be archived.</para>
		/// </param>
		/// <param name="traceCategory">
		/// <para>Gibt die zu schreibende Trace-Kategorie an.</para>
		/// <para>Specifies the Trace-category to be archived.</para>
		/// </param>
		private void WriteEntry(string message, TraceLog.TraceCategory traceCategory) {
			// IsDamaged is only ever set true, so after a failed repair this listener drops every
			// later entry.
			if (this.IsDamaged) {
				return;
			}

			try {
				// Skip specified levels.
				if (this.ActiveLogEntries != null && this.ActiveLogEntries.Count != 0 && !this.ActiveLogEntries.Contains(traceCategory)) {
					return;
				}

				// Opening, when closed
				if (!this.HasWriter) {
					// Opening happens outside the archiving lock, and OpenWriter takes the same
					// static lock itself.
					OpenWriter();
				}
				// Archiving
				lock (_padlock) {
					// Cycle if necessary
					if (CurrentDay != DateTime.Today) {
						CloseWriter();
						CurrentDay = DateTime.Today;
						OpenWriter();
					}
					// Archive message
					WriteAndFlush(DateTime.Now.ToLongTimeString(), traceCategory, message);
				}
			} catch (Exception exception) {
				// Log writer has an unspecified error, try to repair
				Console.WriteLine("TraceLog | Writing log (" + this.GetType().Name + ") caused an exception: " + exception.Message);
				// The failed entry is not retried. The source is closed and reopened at the last
				// successful file name. Only an exception here marks the listener damaged; a false
				// return from OpenOrCreateSource does not.
				try {
					// Try to end the source of the log file:
					this.CloseSource();
					// Try to reopen the file (Maybe just created?)
					this.OpenOrCreateSource(this._fullLogFileName);
				} catch (Exception ex) {
					// Would throw an exception, indicates it is completely damaged, do not write anymore
					Console.WriteLine("TraceLog | Try to reopen log (" + this.GetType().Name + ") caused an exception: " + ex.Message);
					Console.WriteLine("TraceLog | Traceing is irreparably damaged and will not be written anymore.");
					this.IsDamaged = true;
				}
			}
		}
		#endregion
	}
}

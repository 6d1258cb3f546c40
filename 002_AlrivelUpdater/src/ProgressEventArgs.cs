using System;

namespace Alrivel.Updater
{
    /// <summary>
    ///     Klasse für die Benachrichtigung von Änderungen in der Update Progress.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int _value;

        /// <summary>
        ///     Ruft die Mindestanzahl Einheiten ab, bei deren Vorgang Prozeß ausgeführt ist.
        /// </summary>
        public int Min { get; private set; }

        /// <summary>
        ///     Ruft die Zahl der Einheiten ab, bei deren Vorgang Prozeß ausgeführt behalten werden soll.
        /// </summary>
        public int Max { get; private set; }

        /// <summary>
        ///     Ruft die Mitteilung ab oder legt sie fest.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     Ruft die Anzahl der im Rahmen des Vorgangs bisher ausgeführten Einheiten ab oder legt sie fest.
        /// </summary>
        public int Value
        {
            get { return _value; }
            // Value is clamped into Min..Max, e.g. Min 0, Max 10, value 15 gives 10 and value -3
            // gives 0.
            set { _value = Math.Max(Min, Math.Min(Max, value)); }
        }

        /// <summary>
        ///     Initialisiert eine neue Instanz der <see cref="ProgressEventArgs" />
        ///     Klasse.
        /// </summary>
        /// <param name="message">Die dem Benutzer zu stellende Mitteilung.</param>
        /// <param name="min">Die Mindestanzahl Einheiten.</param>
        /// <param name="max">Die Zahl der Einheiten, bei deren Vorgang Prozeß ausgef.</param>
        /// <param name="value">Die Anzahl der bisher ausgeführten Einheiten innerhalb des Gesamtvorgangs.</param>
        public ProgressEventArgs(string message, int min, int max, int value)
        {
            Message = message;
            // Min and Max must be set before Value, because the Value setter clamps against them;
            // with both still 0 every value would become 0.
            Min = min;
            Max = max;
            Value = value;
        }
    }
}

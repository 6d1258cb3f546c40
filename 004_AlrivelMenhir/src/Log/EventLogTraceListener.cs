using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Log
{
    /// <summary>
    /// Event log showing Trance Log Listener.
    /// イベントログ出力を行うTrace Logリスナです。
    /// </summary>
    public class EventLogTraceListener : TraceListener
    {
        // Fields

        public int MaxEventLogTextLength = 31839;


        // Initializes

        /// <summary>
        /// Initialize a new instance of the EventLogTraceListener class.
        /// 新しいイベントログソースを使用して
        /// EventLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source">Event source for writing event log entries.<br />イベントログ エントリ書き込み用のイベント ソース。</param>
        public EventLogTraceListener(string source) : this(new EventLog { Source = source }) { }

        /// <summary>
        /// Initialize a new instance of the EventLogTraceListener class.
        /// 新しいイベントログソースを使用して
        /// EventLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source">Event source for writing event log entries.<br />イベントログ エントリ書き込み用のイベント ソース。</param>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public EventLogTraceListener(string source, params TraceLog.TraceCategory[] activeEntries) : this(new EventLog { Source = source }, activeEntries) { }

        /// <summary>
        /// Initialize a new instance of the EventLogTraceListener class.
        /// 指定したイベントログを使用して
        /// EventLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="eventLog">EventLog implementation.<br />イベントログの実装。</param>
        public EventLogTraceListener(EventLog eventLog) : this(eventLog, null) { }

        /// <summary>
        /// Initialize a new instance of the EventLogTraceListener class.
        /// 指定したイベントログを使用して
        /// EventLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="eventLog">EventLog implementation.<br />イベントログの実装。</param>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public EventLogTraceListener(EventLog eventLog, params TraceLog.TraceCategory[] activeEntries)
        {
            // Write calls are ignored by default; until this flag is cleared, only WriteLine and
            // Fail reach the event log.
            IgnoreWriteCalls = true;
            EventLog = eventLog;
            // A null array means every category is logged. An empty array gives an empty list,
            // which blocks every category. The list is a copy, so later changes to the caller's
            // array do not change the filter.
            ActiveLogEntries = activeEntries != null ? new List<TraceLog.TraceCategory>(activeEntries) : null;
        }


        // Public properties

        /// <summary>
        /// Gets the list of categories to be logged.
        /// ログを出力するカテゴリのリストを取得します。
        /// </summary>
        public List<TraceLog.TraceCategory> ActiveLogEntries { get; private set; }

        /// <summary>
        /// Gets the EventLog in use.
        /// 使用しているイベントログを取得します。
        /// </summary>
        public EventLog EventLog { get; private set; }

        /// <summary>
        /// Gets or sets the write suppression-flag.
        /// 出力抑制フラグを取得または設定を行います。
        /// </summary>
        public bool IgnoreWriteCalls { get; set; }


        // Public methods

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与していないイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        public override void Fail(string message)
        {
            // Fail is always logged as Error and ignores IgnoreWriteCalls.
            WriteEntry(message, TraceLog.TraceCategory.Error);
        }

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与していないイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        /// <param name="detailMessage">Detailed message.<br />詳細なメッセージ。</param>
        public override void Fail(string message, string detailMessage)
        {
            // The detail goes on its own line under the message in the same entry.
            WriteEntry(message + Environment.NewLine + detailMessage, TraceLog.TraceCategory.Error);
        }

        /// <summary>
        /// Writes the string submitted to the event log.
        /// カテゴリが付与していないイベントログに文字列を出力します。
        /// </summary>
        /// <param name="data">String.<br />文字列。</param>
        public override void Write(object data)
        {
            if (!IgnoreWriteCalls && data != null)
                Write(data.ToString());
        }

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与していないイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        public override void Write(string message)
        {
            if (!IgnoreWriteCalls)
                WriteEntry(message, TraceLog.TraceCategory.Information);
        }

        /// <summary>
        /// Writes the string submitted to the event log.
        /// カテゴリが付与したイベントログに文字列を出力します。
        /// </summary>
        /// <param name="data">String.<br />文字列。</param>
        /// <param name="category">Category.<br />カテゴリ。</param>
        public override void Write(object data, string category)
        {
            if (!IgnoreWriteCalls && data != null)
                Write(data.ToString(), category);
        }

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与したイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        /// <param name="category">Category.<br />カテゴリ。</param>
        public override void Write(string message, string category)
        {
            if (!IgnoreWriteCalls)
            {
                // A category that does not parse becomes Debug. That entry is written only if the
                // filter is null or lists Debug, and it appears as Information.
                var entry = TraceLog.TranslateCategory(category);
                // The original category text stays in the message, for example "Success: saved",
                // because the entry type alone cannot show it.
                WriteEntry(string.Format("{0}: {1}", category, message), entry);
            }
        }

        /// <summary>
        /// Writes the string submitted to the event log.
        /// カテゴリが付与していないイベントログに文字列を出力します。
        /// </summary>
        /// <param name="data">String.<br />文字列。</param>
        public override void WriteLine(object data)
        {
            // WriteLine overloads do not check IgnoreWriteCalls, so Trace.WriteLine output always
            // gets through.
            if (data != null)
                WriteLine(data.ToString());
        }

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与していないイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        public override void WriteLine(string message)
        {
            WriteEntry(message, TraceLog.TraceCategory.Information);
        }

        /// <summary>
        /// Writes the string submitted to the event log.
        /// カテゴリが付与したイベントログに文字列を出力します。
        /// </summary>
        /// <param name="data">String.<br />文字列。</param>
        /// <param name="category">Category.<br />カテゴリ。</param>
        public override void WriteLine(object data, string category)
        {
            if (data != null)
                WriteLine(data.ToString(), category);
        }

        /// <summary>
        /// Writes the message submitted to the event log.
        /// カテゴリが付与したイベントログにメッセージを出力します。
        /// </summary>
        /// <param name="message">Output message.<br />出力するメッセージ。</param>
        /// <param name="category">Category.<br />カテゴリ。</param>
        public override void WriteLine(string message, string category)
        {
            var entry = TraceLog.TranslateCategory(category);
            WriteEntry(string.Format("{0}: {1}", category, message), entry);
        }


        // Private methods

        private void WriteEntry(string message, TraceLog.TraceCategory traceCategory)
        {
            if (EventLog != null)
            {
                // The category filter is applied before anything is written; excluded categories
                // are dropped silently.
                if (ActiveLogEntries != null && !ActiveLogEntries.Contains(traceCategory))
                    return;
                try
                {
                    // Text longer than MaxEventLogTextLength characters is cropped before it is
                    // written.
                    EventLog.WriteEntry(message.Crop(MaxEventLogTextLength, false), TranslateCategory(traceCategory));
                }
                catch (SecurityException ex)
                {
                    // The event log is dropped before the exception is traced. The trace call
                    // reaches this listener again, which now returns early instead of failing once
                    // more. After this, every later entry from this listener is skipped.
                    EventLog = null;
                    TraceLog.IgnoreException(ex);
                }
            }
        }

        private static EventLogEntryType TranslateCategory(TraceLog.TraceCategory traceCategory)
        {
            // Success, Information, Verbose, Debug and any other value all map to Information.
            switch (traceCategory)
            {
                case TraceLog.TraceCategory.Warning:
                    return EventLogEntryType.Warning;
                case TraceLog.TraceCategory.Error:
                    return EventLogEntryType.Error;
                default:
                    return EventLogEntryType.Information;
            }
        }
    }
}

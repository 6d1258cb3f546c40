using Alrivel.Menhir.Base;
using System;
using System.IO;

namespace Alrivel.Menhir.Log
{
    /// <summary>
    /// Text showing Trance Log Listener.
    /// テキスト出力を行うTrace Logリスナです。
    /// </summary>
    public class TextLogTraceListener : LogTraceListenerBase
    {
        // Filed members

        private TextWriter _writer;


        // Constructors

        /// <summary>
        /// Initialize a new instance of the TextLogTraceListener class.
        /// システムによって決定される出力ファイル名を使用して
        /// TextLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public TextLogTraceListener(params TraceLog.TraceCategory[] activeEntries) : this(null, activeEntries) { }

        /// <summary>
        /// Initialize a new instance of the TextLogTraceListener class.
        /// 指定した出力ファイル名を使用して
        /// TextLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="logFilePath">Log file name.<br />出力ログファイル名を指定します。</param>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public TextLogTraceListener(string logFilePath, params TraceLog.TraceCategory[] activeEntries) : base(logFilePath, activeEntries) { }


        /// <summary>
        /// Determine if there is writer.
        /// Writerリソースの存在を取得します。
        /// </summary>
        protected override bool HasWriter
        {
            get
            {
                // True only between a successful OpenOrCreateSource and the next CloseSource,
                // since both of those set or clear the writer.
                return (_writer != null);
            }
        }


        /// <summary>
        /// Force open the log file.
        /// ログファイルを強制的にオープンします。
        /// </summary>
        /// <param name="file">File path.<br />ファイルパス。</param>
        protected override bool OpenOrCreateSource(string file)
        {
            // FileMode.Append creates the file when missing and keeps existing entries, writing
            // after them. FileShare.Read lets other processes read the log while it is open, but
            // not write to it.
            _writer = new StreamWriter(File.Open(file, FileMode.Append, FileAccess.Write, FileShare.Read));
            return true;
        }

        /// <summary>
        /// Close the log file.
        /// ログファイルをクローズします。
        /// </summary>
        protected override void CloseSource()
        {
            if (_writer != null)
            {
                try
                {
                    _writer.Close();
                }
                catch
                {
                    // force dispose
                    _writer = null;
                    GC.Collect();
                }
                finally
                {
                    // The writer is cleared whether Close succeeds or throws, so HasWriter reports
                    // false afterwards and an exception from Close never leaves this method.
                    _writer = null;
                }
            }
        }

        /// <summary>
        /// Writes the message submitted to the log file.
        /// ログファイルにメッセージを出力します。
        /// </summary>
        /// <param name="time">Time string.<br />時刻文字列。</param>
        /// <param name="traceCategory">Categorized information.<br />カテゴリ化された情報。</param>
        /// <param name="message">Message.<br />メッセージ。</param>
        protected override void WriteAndFlush(string time, TraceLog.TraceCategory traceCategory, string message)
        {
            if (_writer != null)
            {
                // One line per entry, for example "12:00:01 Warning: disk low"; the category
                // prints by its enum name.
                _writer.WriteLine(string.Format("{0} {1}: {2}", time, traceCategory, message));
                // Flushing after every line puts each entry in the file at once, so entries
                // survive a process that ends without closing the log.
                _writer.Flush();
            }
        }
    }
}

using System.IO;
using System.Xml;

namespace Alrivel.Menhir.Log
{
    /// <summary>
    /// XML file showing Trance Log Listener.
    /// XMLファイル出力を行うTrace Logリスナです。
    /// </summary>
    public class XmlFileLogTraceListener : LogTraceListenerBase
    {
        // Fields

        private const string RootTag = "TraceLog";
        private XmlWriter _writer;


        // Constructors

        /// <summary>
        /// Initialize a new instance of the XmlFileLogTraceListener class.
        /// システムによって決定される出力ファイル名を使用して
        /// XmlFileLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public XmlFileLogTraceListener(params TraceLog.TraceCategory[] activeEntries) : this(null, activeEntries) { }

        /// <summary>
        /// Initialize a new instance of the XmlFileLogTraceListener class.
        /// 指定した出力ファイル名を使用して
        /// XmlFileLogTraceListenerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="logFilePath">Log file name.<br />出力ログファイル名を指定します。</param>
        /// <param name="activeEntries">Filtered category of log.<br />フィルタリングするログのカテゴリを指定します。</param>
        public XmlFileLogTraceListener(string logFilePath, params TraceLog.TraceCategory[] activeEntries) : base(logFilePath, activeEntries)
        {
            // Assigned after the base constructor has already run with the given path.
            Extension = "logx";
        }


        /// <summary>
        /// Determine if there is writer.
        /// Writerリソースの存在を取得します。
        /// </summary>
        protected override bool HasWriter
        {
            get
            {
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
            // XmlWriter.Create on a path replaces any existing file. Unlike the text listener,
            // opening again discards earlier entries instead of appending.
            _writer = XmlWriter.Create(file, new XmlWriterSettings
            {
                CloseOutput = true,
                Indent = true
            });
            // The root element stays open for the life of the source, and every entry is written
            // as a child of it.
            _writer.WriteStartElement(RootTag);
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
                // Closing the root here is what makes the file well-formed XML. A file whose
                // source was never closed lacks the end tag.
                _writer.WriteEndElement();
                _writer.Flush();
                _writer.Close();
                _writer = null;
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
                // The element is named after the category, for example <Warning
                // Time="...">text</Warning>. WriteString escapes markup characters in the message.
                _writer.WriteStartElement(traceCategory.ToString());
                _writer.WriteAttributeString("Time", time);
                _writer.WriteString(message);
                _writer.WriteEndElement();
                // Flushing after each entry puts entries on disk before the root is closed.
                _writer.Flush();
            }
        }
    }
}

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// CSV file writer.
    /// CSVファイル用のライタです。
    /// </summary>
    public class CsvWriter : IDisposable
    {
        // Fields

        private bool _useTrim;
        private int _maxLength;

        private bool _disposed;
        private TextWriter _writer;


        // Constructor

        /// <summary>
        /// Initialize a new instance of the CsvWriter class.
        /// CsvWriterクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stream">Output stream.<br />出力先のストリーム。</param>
        public CsvWriter(Stream stream) : this(new StreamWriter(stream)) { }

        /// <summary>
        /// Initialize a new instance of the CsvWriter class.
        /// CsvWriterクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stream">Output stream.<br />出力先のストリーム。</param>
        /// <param name="encoding">Encoding to use.<br />使用するエンコード。</param>
        public CsvWriter(Stream stream, Encoding encoding) : this(new StreamWriter(stream, encoding)) { }

        /// <summary>
        /// Initialize a new instance of the CsvWriter class.
        /// CsvWriterクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">Output Path.<br />出力先のパス。</param>
        public CsvWriter(string path) : this(new StreamWriter(File.Open(path, FileMode.Create))) { }

        /// <summary>
        /// Initialize a new instance of the CsvWriter class.
        /// CsvWriterクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">Output Path.<br />出力先のパス。</param>
        /// <param name="encoding">Encoding to use.<br />使用するエンコード。</param>
        public CsvWriter(string path, Encoding encoding) : this(new StreamWriter(File.Open(path, FileMode.Create), encoding)) { }

        /// <summary>
        /// Initialize a new instance of the CsvWriter class.
        /// CsvWriterクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="writer">Output destination the writer.<br />出力先のライタ。</param>
        public CsvWriter(TextWriter writer)
        {
            // The writer becomes owned by this instance: Dispose closes it.
            _writer = writer;
        }

        /// <summary>
        /// Restore of instance is failure.
        /// マネージドフリーに失敗したインスタンスを回復します。
        /// </summary>
        ~CsvWriter()
        {
            // The finalizer does not touch the writer, so text still buffered in a StreamWriter is
            // lost unless Dispose or Close is called.
            Dispose(false);
        }


        // Public properties

        private char _braket = '"';
        /// <summary>
        /// Gets or sets the braket char.
        /// 括りに使用する文字を取得または設定します。
        /// </summary>
        public char Braket
        {
            get
            {
                return _braket;
            }
            set
            {
                _braket = value;
            }
        }

        private char _separator = ';';
        /// <summary>
        /// Gets or sets the data-separator.
        /// データの区切りに使用する文字を取得または設定します。
        /// </summary>
        public char Separator
        {
            get
            {
                return _separator;
            }
            set
            {
                _separator = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is applied the trim to the CSV value.
        /// CSVの値にトリムを適用するかどうかを示す値を取得または設定します。
        /// </summary>
        public bool UseTrim
        {
            get
            {
                return _useTrim;
            }
            set
            {
                _useTrim = value;
            }
        }

        /// <summary>
        /// Gets or sets the max length applyed CSV value.
        /// CSVの値に適用する最大長を取得または設定します。
        /// </summary>
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }


        // Public events

        /// <summary>
        /// Represents the method that will handle the manipulating event of an "CsvWriter".
        /// "CsvWriter"のManipulateEvent に対するイベント ハンドラを表します。
        /// </summary>
        /// <param name="sender">Sender comprised StringBuilder.<br />StringBuilderで構成された送信元。</param>
        /// <param name="e">The event data.<br />イベントデータ。</param>
        public delegate void ManipulateEventHandler(object sender, ManipulationEventArgs e);

        /// <summary>
        /// Provide the data for manipulating an event.
        /// マニュプレートイベントのためのデータを提供します。
        /// </summary>
        public sealed class ManipulationEventArgs : EventArgs
        {
            private int _column = -1;
            private string _value = string.Empty;

            /// <summary>
            /// Gets the column index.
            /// 列インデックスを取得します。
            /// </summary>
            public int Column
            {
                get
                {
                    return _column;
                }
            }

            /// <summary>
            /// Gets or sets the value.
            /// 値を取得または設定を行います。
            /// </summary>
            public string Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }

            /// <summary>
            /// Initialize a new instance of the ManipulationEventArgs class.
            /// ManipulationEventArgsクラスの新しいインスタンスを初期化します。
            /// </summary>
            /// <param name="column">The column index.<br />列インデックス。</param>
            /// <param name="value">The CSV value.<br />CSVの値。</param>
            public ManipulationEventArgs(int column, string value)
            {
                _column = column;
                _value = value;
            }
        }

        /// <summary>
        /// Runs when CSV is written.
        /// CSVの書き込み時に実行されます。
        /// </summary>
        public event ManipulateEventHandler Manipulate;


        // Public methods
		
        /// <summary>
        /// Releases the managed resources.
        /// マネージドリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Close the writer.
        /// ライタを閉じます。
        /// </summary>
        public void Close()
        {
            _writer.Close();
        }


        /// <summary>
        /// Writes a line to the text string that is feed to "string" enumeration from "IList".
        /// "IList"から"string"の列挙型で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(IList<string> data)
        {
            // The cast picks the IEnumerable<string> overload. Without it, the call binds to this
            // overload again and recurses.
            WriteLine((IEnumerable<string>)data);
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "string" enumeration from "IEnumerable".
        /// "IEnumerable"から"string"の列挙型で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(IEnumerable<string> data)
        {
            WriteLine(data.GetEnumerator());
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "string" enumeration from "IEnumerator".
        /// "IEnumerator"から"string"の列挙型で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(IEnumerator<string> data)
        {
            // The cast to non-generic IEnumerator reaches the worker overload instead of calling
            // this one again.
            WriteLine((IEnumerator)data);
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "string" enumeration.
        /// "string"の列挙型で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(params string[] data)
        {
            // Arrays expose only the non-generic enumerator, so this goes straight to the worker
            // overload.
            WriteLine(data.GetEnumerator());
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "object" enumeration.
        /// "object"の列挙型で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(params object[] data)
        {
            WriteLine(data.GetEnumerator());
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "IEnumerable".
        /// "IEnumerable"で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(IEnumerable data)
        {
            WriteLine(data.GetEnumerator());
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "ICollection".
        /// "ICollection"で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(ICollection data)
        {
            // WriteData uses this overload to pass a DataColumnCollection for the header row; each
            // column is written through its ToString.
            WriteLine(data.GetEnumerator());
        }

        /// <summary>
        /// Writes a line to the text string that is feed to "IEnumerator".
        /// "IEnumerator"で送られてきたテキスト領域に行を書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteLine(IEnumerator data)
        {
            int col = 0;
            StringBuilder stb = new StringBuilder();
            
            while (data.MoveNext())
            {
                // Null becomes an empty field. DBNull.Value also prints as empty.
                string value = data.Current == null ? string.Empty : data.Current.ToString();
                if (Manipulate != null)
                {
                    ManipulationEventArgs args = new ManipulationEventArgs(col, value);
                    // The handler sees the value before trimming and cropping, with a zero-based
                    // column index. This is the reverse of CsvReader, where Manipulate runs last.
                    Manipulate(this, args);
                    value = args.Value;
                }
                if (_useTrim) value = value.Trim();
                if (_maxLength > 0 && value.Length > _maxLength) value = value.Substring(0, _maxLength);
                // Only values that contain the separator, the bracket character or a line break are
                // wrapped in the bracket character, with the bracket doubled; with the defaults,
                // a;b is written as "a;b".
                if (value.IndexOfAny(new char[] { _separator, _braket, '\r', '\n' }) >= 0)
                    stb.AppendFormat("{0}{1}{0}{2}", _braket, value.Replace(_braket.ToString(), new string(_braket, 2)), _separator);
                else
                    stb.AppendFormat("{0}{1}", value, _separator);
                col++;
            }
            // Every value was followed by a separator, so the last one is removed here. An empty
            // sequence leaves the builder empty and throws ArgumentOutOfRangeException, so at
            // least one value is needed.
            stb.Remove(stb.Length - 1, 1);

            _writer.WriteLine(stb.ToString());
        }


        /// <summary>
        /// Writes data to the text string that is feed to "DataTable".
        /// "DataTable"で送られてきたテキスト領域にデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteData(DataTable data)
        {
            WriteData(data, true);
        }

        /// <summary>
        /// Writes data to the text string that is feed to "DataTable".
        /// "DataTable"で送られてきたテキスト領域にデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        /// <param name="writeHeader">Overwrite the header.<br />ヘッダの上書き。</param>
        public void WriteData(DataTable data, bool writeHeader)
        {
            if (writeHeader) WriteLine(data.Columns);

            foreach (DataRow dr in data.Rows)
            {
                // ItemArray is an object[], so each row goes through the params object[] overload
                // as it is.
                WriteLine(dr.ItemArray);
            }
        }

        /// <summary>
        /// Writes data to the text string that is feed to "IDataReader".
        /// "IDataReader"で送られてきたテキスト領域にデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public void WriteData(IDataReader data)
        {
            WriteData(data, true);
        }

        /// <summary>
        /// Writes data to the text string that is feed to "IDataReader".
        /// "IDataReader"で送られてきたテキスト領域にデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        /// <param name="writeHeader">Overwrite the header.<br />ヘッダの上書き。</param>
        public void WriteData(IDataReader data, bool writeHeader)
        {
            if (writeHeader)
            {
                string[] col = new string[data.FieldCount];
                for (int i = 0; i < data.FieldCount; i++)
                {
                    col[i] = data.GetName(i);
                }
                // The header comes from the reader's field names in ordinal order.
                WriteLine(col);
            }

            while (data.Read())
            {
                // A fresh array per row, sized to FieldCount, so GetValues fills every field of
                // the current record.
                object[] row = new object[data.FieldCount];
                data.GetValues(row);
                WriteLine(row);
            }
        }


        // Private methods

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only an explicit Dispose closes the writer, and the writer passed to the
                // constructor is closed with it.
                if (disposing && _writer != null)
                {
                    _writer.Close();
                    _writer.Dispose();
                    _writer = null;
                }

                // Marked disposed on both paths, so later calls do nothing.
                _disposed = true;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// CSV file reader.
    /// CSVファイル用のリーダです。
    /// </summary>
    public class CsvReader : StreamReader
    {
        // Properties
        
        /// <summary>
        /// Gets the current parsed element list.
        /// 読み込み後、現在カーソルがある要素の一覧を取得します。
        /// </summary>
        public List<string> CurrentElement { get; } = new List<string>();

        /// <summary>
        /// Gets or sets the braket char.
        /// 括りに使用する文字を取得または設定します。
        /// </summary>
        public char Braket { get; set; } = '"';

        /// <summary>
        /// Gets or sets the data-separator.
        /// データの区切りに使用する文字を取得または設定します。
        /// </summary>
        public char Separator { get; set; } = ';';


        // Constructor

        /// <summary>
        /// Initialize a new instance of the "CsvReader" class.
        /// "CsvReader"クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stream">Stream.<br />ストリーム</param>
        public CsvReader(Stream stream) : base(stream) { }

        /// <summary>
        /// Initialize a new instance of the "CsvReader" class.
        /// "CsvReader"クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">Path.<br />パス。</param>
        public CsvReader(string path) : base(path) { }

        /// <summary>
        /// Initialize a new instance of the "CsvReader" class.
        /// "CsvReader"クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stream">Stream.<br />ストリーム。</param>
        /// <param name="encoding">Encoding it to be used.<br />使用するエンコーディング。</param>
        public CsvReader(Stream stream, Encoding encoding) : base(stream, encoding) { }

        /// <summary>
        /// Initialize a new instance of the "CsvReader" class.
        /// "CsvReader"クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">Path.<br />パス。</param>
        /// <param name="encoding">Encoding it to be used.<br />使用するエンコーディング。</param>
        public CsvReader(string path, Encoding encoding) : base(path, encoding) { }


        // Events

        /// <summary>
        /// Represents the method that will handle the manipulating event of an "CsvReader".
        /// "CsvReader"のManipulateEvent に対するイベント ハンドラを表します。
        /// </summary>
        /// <param name="value">CSV value.<br />CSVの値。</param>
        /// <returns>Manipulated value.<br />加工した値。</returns>
        public delegate string ManipulateEventHandler(string value);
        /// <summary>
        /// Runs when CSV is read.
        /// CSVの読み込み時に実行されます。
        /// </summary>
        public event ManipulateEventHandler Manipulate;


        // Public properties

        /// <summary>
        /// Gets or sets a value indicating whether is applied the trim to the CSV value.
        /// CSVの値にトリムを適用するかどうかを示す値を取得または設定します。
        /// </summary>
        public bool UseTrim { get; set; }

        /// <summary>
        /// Gets or sets the max length applyed CSV value.
        /// CSVの値に適用する最大長を取得または設定します。
        /// </summary>
        public int MaxLength { get; set; }


        // Public methods

        /// <summary>
        /// Reads a line of characters from the current stream and returns the data
        /// as a string.
        /// 現在のストリームから 1 行の文字を読み取り、データを文字列として返し
        /// ます。
        /// </summary>
        /// <returns>The next line from the input stream, or null if the end of the input stream is reached.<br />入力ストリームからの次の行。入力ストリームの末尾に達した場合は、null。</returns>
        public override string ReadLine()
        {
            // A null or empty line leaves CurrentElement holding the previous line's elements.
            var result = base.ReadLine();
            if (result != null && result.Length > 0)
            {
                // Lines are split here without joining continuation lines; only ReadElement
                // follows a bracketed field across line breaks.
                FillCurrentElement(result);
            }

            return result;
        }

        /// <summary>
        /// Read only elements.
        /// 要素部分のみ読み込みます。
        /// </summary>
        /// <returns>If it has read to end then "false" is returned.<br />末端まで読み込んだ場合は"false"を返します。</returns>
        public bool ReadElement()
        {
            var value = base.ReadLine();
            // An empty line returns false just like end of stream, so a loop over ReadElement
            // stops at the first blank line.
            if (value == null || value.Length == 0)
                return false;

            // An odd number of bracket characters means a bracketed field is still open and
            // continues on the next line. For example, a;"b then c";d together give the elements
            // a, b+newline+c and d.
            bool complete = value.Count(c => c == Braket) % 2 != 0;
            while (complete)
            {
                var addedValue = base.ReadLine();
                // At end of stream with a field still open, the text collected so far is parsed as
                // it is.
                if (addedValue == null)
                    break;

                // Lines are rejoined with Environment.NewLine, whatever line break the file used.
                value += Environment.NewLine + addedValue;
                complete = value.Count(c => c == Braket) % 2 != 0;
            }

            FillCurrentElement(value);

            return true;
        }

        /// <summary>
        /// Reads all CSV data to the next table which has all "string" type columns.
        /// 全部の列が文字列型の次のテーブルまで全てのCSVデータを読み取ります。
        /// </summary>
        /// <returns>The DataTable read from this reader.<br />このリーダから読み取ったデータ テーブル。</returns>
        public DataTable ReadToStringTable()
        {
            return ReadToTable(true, (Dictionary<string, Type>)null);
        }

        /// <summary>
        /// Reads all CSV data to the next table which has all "string" type columns.
        /// 全部の列が文字列型の次のテーブルまで全てのCSVデータを読み取ります。
        /// </summary>
        /// <param name="hasHeader">The first row is header.<br />先頭行が見出しかどうか。</param>
        /// <returns>The DataTable read from this reader.<br />このリーダから読み取ったデータ テーブル。</returns>
        public DataTable ReadToStringTable(bool hasHeader)
        {
            return ReadToTable(hasHeader, (Dictionary<string, Type>)null);
        }

        /// <summary>
        /// Reads all CSV data to the next table which structure of these columns are the same as the specified structure.
        /// 列の構成が指定された構成と同じである次のテーブルまで全てのCSVデータを読み取ります。
        /// </summary>
        /// <param name="hasHeader">The first row is header.<br />先頭行が見出しかどうか。</param>
        /// <param name="tableColumns">The structure of the columns.<br />型情報等、列の構成。</param>
        /// <param name="processCallback">The process applyed before write row.<br />行の書き込み前に挟み込む処理。</param>
        /// <returns>The DataTable read from this reader.<br />このリーダから読み取ったデータ テーブル。</returns>
        public DataTable ReadToTable(bool hasHeader, DataColumnCollection tableColumns, Func<string, bool> processCallback = null)
        {
            Dictionary<string, Type> typeMapping = null;
            // An empty column collection is treated like null, so every column becomes a string.
            if (tableColumns != null && tableColumns.Count != 0)
            {
                typeMapping = new Dictionary<string, Type>();
                foreach (DataColumn column in tableColumns)
                {
                    typeMapping[column.ColumnName] = column.DataType;
                }
            }

            return ReadToTable(hasHeader, typeMapping, processCallback);
        }

        /// <summary>
        /// Reads all CSV data to the next table which structure of these columns are the same as the specified structure.
        /// 列の構成が指定された構成と同じである次のテーブルまで全てのCSVデータを読み取ります。
        /// </summary>
        /// <param name="hasHeader">The first row is header.<br />先頭行が見出しかどうか。</param>
        /// <param name="typeMapping">The structure of the columns.<br />型情報等、列の構成。</param>
        /// <param name="processCallback">The process applyed before write row.<br />行の書き込み前に挟み込む処理。</param>
        /// <returns>The DataTable read from this reader.<br />このリーダから読み取ったデータ テーブル。</returns>
        public DataTable ReadToTable(bool hasHeader, Dictionary<string, Type> typeMapping, Func<string, bool> processCallback = null)
        {
            DataTable table = new DataTable();

            // Reading uses ReadLine, so bracketed fields that span lines are not joined here.
            var row = ReadLine();
            // An empty first line gives an empty table with no columns.
            if (!string.IsNullOrEmpty(row))
            {
                if (hasHeader)
                {
                    foreach (var element in CurrentElement)
                    {
                        // Header names are trimmed before the type lookup, and the lookup is
                        // case-sensitive. Headers with no mapping become string columns. A
                        // repeated header name makes Columns.Add throw DuplicateNameException.
                        var columnName = element.Trim();
                        if (typeMapping != null && typeMapping.ContainsKey(columnName))
                        {
                            table.Columns.Add(columnName, typeMapping[columnName]);
                        }
                        else
                        {
                            table.Columns.Add(columnName, typeof(string));
                        }
                    }
                    row = ReadLine();
                }
                else
                {
                    // Without a header every column is a string named Column0, Column1 and so on.
                    // The column count comes from the first line.
                    for (int i = 0; i < CurrentElement.Count; i++)
                    {
                        table.Columns.Add("Column" + i, typeof(string));
                    }
                }

                // Reading stops at the first empty line; rows after a blank line are not loaded.
                while (!string.IsNullOrEmpty(row))
                {
                    var takein = true;
                    if (processCallback != null)
                    {
                        // The callback receives the raw line text, and returning false skips that
                        // row. CurrentElement has already been parsed by then.
                        takein = processCallback(row);
                    }

                    if (takein)
                    {
                        var newRow = table.NewRow();

                        // A line with more elements than columns throws on table.Columns[i].
                        // Missing trailing elements stay DBNull.
                        for (int i = 0; i < CurrentElement.Count; i++)
                        {
                            var column = table.Columns[i];
                            var value = CurrentElement[i];
                            // Empty values stay DBNull, because converting "" to a numeric type
                            // would throw. Convert.ChangeType uses the current culture.
                            if (!string.IsNullOrEmpty(value))
                            {
                                newRow[i] = Convert.ChangeType(value, column.DataType);
                            }
                        }
                        table.Rows.Add(newRow);
                    }

                    row = ReadLine();
                }
            }
            
            return table;
        }


        // Private methods

        private void FillCurrentElement(string data)
        {
            CurrentElement.Clear();
            bool isNeedBraket = false;

            string value = string.Empty;
            char previous = '\0';
            foreach (var c in data)
            {
                // Bracket characters toggle quoting and are dropped, except that a doubled bracket
                // inside a bracketed field stands for one bracket, so "a""b" reads as a"b.
                if (c == Braket)
                {
                    if (!isNeedBraket && previous == Braket) value += c;
                    if (isNeedBraket) isNeedBraket = false;
                    else isNeedBraket = true;
                }
                else if (c == Separator && !isNeedBraket)
                {
                    AddCurrentElementData(value);
                    value = string.Empty;
                }
                else
                {
                    value += c;
                }
                previous = c;
            }
            // The last field is added after the loop. A line that ends with a separator therefore
            // yields an extra empty element: "a;b;" gives three.
            AddCurrentElementData(value);
        }

        private void AddCurrentElementData(string data)
        {
            // Values are trimmed, then cropped, then passed to Manipulate. The handler's result is
            // not cropped again, and a MaxLength of zero or less disables cropping.
            if (UseTrim) data = data.Trim();
            if (MaxLength > 0 && data.Length > MaxLength) data = data.Substring(0, MaxLength);
            if (Manipulate != null) data = Manipulate(data);
            CurrentElement.Add(data);
        }

        /// <summary>
        /// Gets a element in the current cursor position of the data read.
        /// 読み込んだデータのうち現在のカーソル位置にある要素を取得します。
        /// </summary>
        /// <typeparam name="T">Type of value.<br />値の型。</typeparam>
        /// <param name="index">The relative index.<br />相対的な目印。</param>
        /// <returns>The value getting.<br />取得する値。</returns>
        public T GetElementValue<T>(int index) where T : IConvertible
        {
            var position = index >= 0 && index < CurrentElement.Count ? index : 0;
            return (T) Convert.ChangeType(CurrentElement[position], typeof(T));
        }
    }
}

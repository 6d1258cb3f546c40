using System;
using System.Collections;
using System.Data;

namespace Alrivel.Grasshopper.Model
{
    /// <summary>
    /// Typed DataSet of one loaded resource: the strings (Name, Comment, Default and a column per
    /// culture added at load time), the form entries (keys starting with "&gt;&gt;"), the other
    /// values and the entries that failed to load.
    /// </summary>
    public partial class ResourceDataSet : DataSet
    {
        private StringDataDataTable tableStringData;
        private FormDataDataTable tableFormData;
        private OtherDataDataTable tableOtherData;
        private LoadProblemDataDataTable tableLoadProblemData;

        public ResourceDataSet()
        {
            this.DataSetName = "ResourceDataSet";
            this.tableStringData = new StringDataDataTable();
            this.Tables.Add(this.tableStringData);
            this.tableFormData = new FormDataDataTable();
            this.Tables.Add(this.tableFormData);
            this.tableOtherData = new OtherDataDataTable();
            this.Tables.Add(this.tableOtherData);
            this.tableLoadProblemData = new LoadProblemDataDataTable();
            this.Tables.Add(this.tableLoadProblemData);
        }

        public StringDataDataTable StringData
        {
            get { return this.tableStringData; }
        }

        public FormDataDataTable FormData
        {
            get { return this.tableFormData; }
        }

        public OtherDataDataTable OtherData
        {
            get { return this.tableOtherData; }
        }

        public LoadProblemDataDataTable LoadProblemData
        {
            get { return this.tableLoadProblemData; }
        }

        /// <summary>
        /// Name is the primary key and column 0; Comment and Default follow.
        /// </summary>
        public partial class StringDataDataTable : DataTable, IEnumerable
        {
            private DataColumn columnName;
            private DataColumn columnComment;
            private DataColumn columnDefault;

            public StringDataDataTable()
            {
                this.TableName = "StringData";
                this.columnName = new DataColumn("Name", typeof(string));
                this.Columns.Add(this.columnName);
                this.columnComment = new DataColumn("Comment", typeof(string));
                this.Columns.Add(this.columnComment);
                this.columnDefault = new DataColumn("Default", typeof(string));
                this.Columns.Add(this.columnDefault);
                this.columnName.AllowDBNull = false;
                this.PrimaryKey = new DataColumn[] { this.columnName };
            }

            internal DataColumn NameColumn
            {
                get { return this.columnName; }
            }

            public StringDataRow AddStringDataRow(string Name, string Comment, string Default)
            {
                StringDataRow rowStringDataRow = (StringDataRow)this.NewRow();
                rowStringDataRow.ItemArray = new object[] { Name, Comment, Default };
                this.Rows.Add(rowStringDataRow);
                return rowStringDataRow;
            }

            public StringDataRow FindByName(string Name)
            {
                return (StringDataRow)this.Rows.Find(new object[] { Name });
            }

            public IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringDataRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(StringDataRow);
            }
        }

        public partial class FormDataDataTable : DataTable
        {
            public FormDataDataTable()
            {
                this.TableName = "FormData";
                this.Columns.Add(new DataColumn("Name", typeof(string)));
                this.Columns.Add(new DataColumn("Value", typeof(string)));
            }

            public DataRow AddFormDataRow(string Name, string Value)
            {
                return this.Rows.Add(Name, Value);
            }
        }

        public partial class OtherDataDataTable : DataTable
        {
            public OtherDataDataTable()
            {
                this.TableName = "OtherData";
                this.Columns.Add(new DataColumn("Name", typeof(string)));
                this.Columns.Add(new DataColumn("Value", typeof(string)));
            }

            public DataRow AddOtherDataRow(string Name, string Value)
            {
                return this.Rows.Add(Name, Value);
            }
        }

        public partial class LoadProblemDataDataTable : DataTable
        {
            public LoadProblemDataDataTable()
            {
                this.TableName = "LoadProblemData";
                this.Columns.Add(new DataColumn("Name", typeof(string)));
                this.Columns.Add(new DataColumn("Message", typeof(string)));
            }

            public int Count
            {
                get { return this.Rows.Count; }
            }

            public DataRow AddLoadProblemDataRow(string Name, string Message)
            {
                return this.Rows.Add(Name, Message);
            }
        }

        public partial class StringDataRow : DataRow
        {
            private StringDataDataTable tableStringData;

            internal StringDataRow(DataRowBuilder rb) : base(rb)
            {
                this.tableStringData = (StringDataDataTable)this.Table;
            }

            public string Name
            {
                get { return (string)this[this.tableStringData.NameColumn]; }
            }
        }
    }
}

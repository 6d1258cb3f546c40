/*
 * Shows one table of a DataSet in the grid and lets the user filter and sort it through that
 * table's DefaultView. A caller stores data with a LoadDataSource overload before the control
 * loads. On Load, the combo box is filled with the table names and the first is selected, and that
 * selection change displays it. The combo box, the two buttons and the Auto Size checkbox all go
 * through ChangeSelection, and their handlers show any exception in a message box.
 */
namespace Alrivel.Jade.Pebbles.Object
{
    using System;
    using System.Data;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class DataSetViewerControl : UserControl
    {
        /// <summary>
        /// Starts as an empty DataSet so the filename overload can read into it without an earlier
        /// call.
        /// </summary>
        private System.Data.DataSet _dataSource = new System.Data.DataSet();

        public DataSetViewerControl()
        {
            this.InitializeComponent();
        }

        private void applySelectionBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeSelection();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void autoSizeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.ChangeSelection();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void ChangeSelection()
        {
            if (this.dataTableComboBox.SelectedItem != null)
            {
                // The table is looked up by the name shown in the combo box. The filter and sort
                // are set on the table's own DefaultView, so they stay with the table while other
                // tables are shown. An invalid expression such as "Age >" throws and reaches the
                // handler's message box.
                DataView defaultView = this._dataSource.Tables[this.dataTableComboBox.SelectedItem.ToString()].DefaultView;
                // An empty or blank box trims to "", which removes any filter or sort.
                defaultView.RowFilter = this.filterBox.Text.Trim();
                defaultView.Sort = this.sortBox.Text.Trim();
                if (this.autoSizeCheckBox.Checked)
                {
                    this.dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    this.dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                }
                else
                {
                    this.dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                    this.dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                }
                // Binding to the view rather than the table makes the grid show only the filtered
                // rows, in sorted order.
                this.dataGrid.DataSource = defaultView;
                this.dataGrid.Refresh();
                this.dataGrid.AutoResizeColumns();
            }
        }

        private void dataTableComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The boxes are cleared before ChangeSelection so the newly chosen table is shown
                // unfiltered and unsorted.
                this.filterBox.Text = string.Empty;
                this.sortBox.Text = string.Empty;
                this.ChangeSelection();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void deleteSelectionBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.filterBox.Text = string.Empty;
                this.sortBox.Text = string.Empty;
                this.ChangeSelection();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void DataSetViewerControl_Load(object sender, EventArgs e)
        {
            this.FillDataTableCombo();
        }

        private void FillDataTableCombo()
        {
            this.dataTableComboBox.Items.Clear();
            // A null DataSet passed to LoadDataSource leaves the combo box empty.
            if (this._dataSource != null)
            {
                foreach (System.Data.DataTable table in this._dataSource.Tables)
                {
                    this.dataTableComboBox.Items.Add(table.TableName);
                }
                if (this.dataTableComboBox.Items.Count != 0)
                {
                    // Setting the index raises SelectedIndexChanged, which displays the first
                    // table.
                    this.dataTableComboBox.SelectedIndex = 0;
                }
            }
        }

        public void LoadDataSource(System.Data.DataSet dataSource)
        {
            this._dataSource = dataSource;
        }

        public void LoadDataSource(System.Data.DataTable dataSource)
        {
            this._dataSource = new System.Data.DataSet();
            // Adding a table that already belongs to another DataSet throws ArgumentException.
            this._dataSource.Tables.Add(dataSource);
        }

        public void LoadDataSource(string filename)
        {
            // ReadXml reads into the current DataSet instead of replacing it, so tables from an
            // earlier load remain.
            this._dataSource.ReadXml(filename);
        }

        public string CurrentTableName
        {
            get
            {
                // With no table selected, SelectedItem is null and this getter throws
                // NullReferenceException.
                return this.dataTableComboBox.SelectedItem.ToString();
            }
        }

        public string CurrentFilterString
        {
            get
            {
                return this.filterBox.Text;
            }
        }

        public string CurrentSortString
        {
            get
            {
                return this.sortBox.Text;
            }
        }

        public System.Windows.Forms.DataGridView Grid
        {
            get
            {
                return this.dataGrid;
            }
        }
    }
}

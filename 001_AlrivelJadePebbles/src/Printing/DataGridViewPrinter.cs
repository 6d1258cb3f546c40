/*
 * Prints a DataGridView through a PrintDocument, with the print, preview and page setup dialogs
 * all bound to that one document. BeginPrint resets the layout state. PrintPage lays out the
 * visible columns once on page 1 and then draws rows until one no longer fits, keeping the next
 * row index in _rowPos between pages. Each page gets a bold title and date above the margin, a
 * grey header row and a "page / total" footer, whose total comes from the rows counted on page 1.
 * Text, link, button, check box, combo box and image cells each draw differently, and other column
 * types get only a border.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Alrivel.Jade.Pebbles.Printing
{
    public class DataGridViewPrinter
    {
        private DataGridView _control = null;
        private PrintDocument _printDoc = new PrintDocument();
        private PrintDialog _printDialog = new PrintDialog();
        private PrintPreviewDialog _previewDialog = new PrintPreviewDialog();
        private PageSetupDialog _setupDialog = new PageSetupDialog();
        private StringFormat _stringFormat;
        private StringFormat _stringFormatComboBox;
        private Button _cellButton;
        private CheckBox _cellCheckBox;
        private ComboBox _cellComboBox;
        private int _totalWidth;
        /// <summary>
        /// Parallel lists with one entry per visible column, in grid order. They hold the left
        /// edge, the width (both boxed ints) and the column type. They are filled on page 1 and
        /// read by the same index on every later page.
        /// </summary>
        private ArrayList _columnLefts = new ArrayList();
        private ArrayList _columnWidths = new ArrayList();
        private ArrayList _columnTypes = new ArrayList();
        /// <summary>
        /// Index of the next grid row to print. It carries across PrintPage calls, so each page
        /// resumes where the previous one stopped.
        /// </summary>
        private int _rowPos;
        private bool _newPage;
        private int _pageNo;
        private int _cellHeight;
        /// <summary>
        /// Number of rows printed on page 1, which DrawFooter uses as the per-page count when it
        /// works out the page total.
        /// </summary>
        private int _rowsPerPage;
        private string _title = string.Empty;
        private List<string> _availableColumns = new List<string>();
        private bool _printAllRows = true;
        private bool _fitToPageWidth = false;
        private int _headerHeight = 0;

        /// <summary>
        /// Wires both print events once and points all three dialogs at the same PrintDocument, so
        /// margins chosen in page setup apply to both printing and preview.
        /// </summary>
        public DataGridViewPrinter(DataGridView control, string title, bool fitToPage)
        {
            _control = control;
            _title = title;
            _fitToPageWidth = fitToPage;

            _printDoc.BeginPrint += new PrintEventHandler(PrintDoc_BeginPrint);
            _printDoc.PrintPage += new PrintPageEventHandler(PrintDoc_PrintPage);
            _setupDialog.Document = _printDoc;
            _previewDialog.Document = _printDoc;
            _printDialog.Document = _printDoc;
            _printDialog.AllowSomePages = false;
        }

        /// <summary>
        /// Resets _rowsPerPage, then prints only when the dialog returns OK, copying the chosen
        /// printer settings onto the document first.
        /// </summary>
        public void Print()
        {
            _availableColumns.Clear();
            foreach(DataGridViewColumn c in _control.Columns)
            {
                if(c.Visible)
                {
                    _availableColumns.Add(c.HeaderText);
                }
            }
            _rowsPerPage = 0;
            if(_printDialog.ShowDialog() == DialogResult.OK)
            {
                _printDoc.PrinterSettings = _printDialog.PrinterSettings;
                _printDoc.Print();
            }
        }

        /// <summary>
        /// Same preparation as Print, but the preview dialog drives the document's events itself
        /// and its result is returned to the caller.
        /// </summary>
        public DialogResult PrintPreview()
        {
            _availableColumns.Clear();
            foreach(DataGridViewColumn c in _control.Columns)
            {
                if(c.Visible)
                {
                    _availableColumns.Add(c.HeaderText);
                }
            }
            _rowsPerPage = 0;
            return _previewDialog.ShowDialog();
        }

        public void PageSetup()
        {
            _setupDialog.ShowDialog();
        }

        /// <summary>
        /// Runs before the first page of every print or preview, so each run starts on page 1 with
        /// empty column lists and a recomputed total width. The off-screen Button, CheckBox and
        /// ComboBox created here are rendered into bitmaps for cells of those column types. Any
        /// exception is shown in a message box instead of propagating.
        /// </summary>
        private void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            try
            {
                _stringFormat = new StringFormat();
                _stringFormat.Alignment = StringAlignment.Near;
                _stringFormat.LineAlignment = StringAlignment.Center;
                _stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                _stringFormatComboBox = new StringFormat();
                _stringFormatComboBox.LineAlignment = StringAlignment.Center;
                _stringFormatComboBox.FormatFlags = StringFormatFlags.NoWrap;
                _stringFormatComboBox.Trimming = StringTrimming.EllipsisCharacter;

                _columnLefts.Clear();
                _columnWidths.Clear();
                _columnTypes.Clear();
                _cellHeight = 0;
                _rowsPerPage = 0;

                _cellButton = new Button();
                _cellCheckBox = new CheckBox();
                _cellComboBox = new ComboBox();
                _totalWidth = 0;

                // Only visible columns count toward _totalWidth, which the fit-to-page width
                // calculation divides by.
                foreach(DataGridViewColumn dgvGridCol in _control.Columns)
                {
                    if(dgvGridCol.Visible == true)
                    {
                        _totalWidth += dgvGridCol.Width;
                    }
                }
                _pageNo = 1;
                _newPage = true;
                _rowPos = 0;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            int tmpWidth, i;
            int tmpTop = e.MarginBounds.Top;

            int iLeftMax = 0;

            iLeftMax = e.MarginBounds.Left;
            // Column layout is computed only on page 1 and later pages reuse the lists, which is
            // why BeginPrint has to clear them before each run.
            if(_pageNo == 1)
            {
                foreach(DataGridViewColumn GridCol in _control.Columns)
                {
                    if(GridCol.Visible == true)
                    {
                        if(_fitToPageWidth)
                        {
                            double gridWidth = GridCol.Width;
                            // The expression reduces to column width × margin width ÷ total width.
                            // For example, columns of 100 and 300 (total 400) on a 600-wide margin
                            // become 150 and 450, with fractions floored.
                            tmpWidth = (int)Math.Floor((gridWidth / _totalWidth) * _totalWidth * ((double)e.MarginBounds.Width / (double)_totalWidth));
                        }
                        else
                        {
                            tmpWidth = GridCol.Width;
                        }
                        // Each visible column overwrites _headerHeight, so the value kept is the
                        // header-text height measured for the last visible column at its printed
                        // width, plus 11.
                        _headerHeight = (int)(e.Graphics.MeasureString(GridCol.HeaderText, (GridCol.InheritedStyle.Font ?? _control.Font), tmpWidth).Height) + 11;
                        _columnLefts.Add(iLeftMax);
                        _columnWidths.Add(tmpWidth);
                        _columnTypes.Add(GridCol.GetType());
                        iLeftMax += tmpWidth;
                    }
                }
            }
            while(_rowPos <= _control.Rows.Count - 1)
            {
                DataGridViewRow GridRow = _control.Rows[_rowPos];
                // The grid's empty new-row placeholder is never printed. When _printAllRows is
                // false, unselected rows are also skipped.
                if(GridRow.IsNewRow || (_printAllRows == false && GridRow.Selected == false))
                {
                    _rowPos++;
                    continue;
                }
                _cellHeight = GridRow.Height;
                // A row that doesn't fit ends the page without moving _rowPos, so it prints first
                // on the next page under a fresh header. A row that is first on its page prints
                // there even when it is taller than the page.
                if(!_newPage && tmpTop + _cellHeight >= e.MarginBounds.Height + e.MarginBounds.Top)
                {
                    DrawFooter(e, _rowsPerPage);
                    _newPage = true;
                    _pageNo++;
                    e.HasMorePages = true;
                    return;
                }
                else
                {
                    // Starts a page by drawing the title and date above the top margin and the
                    // header row at the margin top. It then clears _newPage, so the fit check
                    // above applies to the rows that follow.
                    if(_newPage)
                    {
                        // Draw Header
                        e.Graphics.DrawString(
                            _title,
                            new Font(_control.Font, FontStyle.Bold), 
                            Brushes.Black, 
                            e.MarginBounds.Left * 1.0f,
                            e.MarginBounds.Top - e.Graphics.MeasureString(_title, new Font(_control.Font, FontStyle.Bold), e.MarginBounds.Width).Height - 13);

                        // Date & Time
                        String strDateTime = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
                        // The date is right-aligned: x is the margin's right edge minus the
                        // measured string width. It shares the title's vertical position.
                        e.Graphics.DrawString(
                            strDateTime,
                            new Font(_control.Font, FontStyle.Bold), 
                            Brushes.Black, 
                            e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(strDateTime, new Font(_control.Font, FontStyle.Bold), e.MarginBounds.Width).Width), 
                            e.MarginBounds.Top - e.Graphics.MeasureString(_title, new Font(new Font(_control.Font, FontStyle.Bold), FontStyle.Bold), e.MarginBounds.Width).Height - 13);

                        //Draw Columns
                        tmpTop = e.MarginBounds.Top;
                        // i counts visible columns only, so it lines up with the entries in the
                        // layout lists.
                        i = 0;
                        foreach(DataGridViewColumn GridCol in _control.Columns)
                        {
                            if(GridCol.Visible == true)
                            {
                                e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _headerHeight));
                                e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _headerHeight));
                                e.Graphics.DrawString(GridCol.HeaderText, (GridCol.InheritedStyle.Font ?? _control.Font), new SolidBrush(GridCol.HeaderCell.InheritedStyle.ForeColor), new RectangleF((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _headerHeight), _stringFormat);
                                i++;
                            }
                        }
                        _newPage = false;
                        tmpTop += _headerHeight;
                    }
                    i = 0;
                    // Cells are walked in column order and hidden ones are skipped, so i again
                    // matches the layout lists built from the visible columns.
                    foreach(DataGridViewCell Cel in GridRow.Cells)
                    {
                        if(Cel.OwningColumn.Visible == true)
                        {
                            // Types are compared exactly, so a column whose type derives from one
                            // of these classes matches none of the branches and gets only its
                            // border.
                            if(_columnTypes[i].Equals(typeof(DataGridViewTextBoxColumn)) || _columnTypes[i].Equals(typeof(DataGridViewLinkColumn)))
                            {
                                e.Graphics.DrawString(Convert.ToString(Cel.Value), (Cel.InheritedStyle.Font ?? _control.Font), new SolidBrush(Cel.InheritedStyle.ForeColor), new RectangleF((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _cellHeight), _stringFormat);

                            }
                            else if(_columnTypes[i].Equals(typeof(DataGridViewButtonColumn)))
                            {
                                _cellButton.Text = Convert.ToString(Cel.Value);
                                _cellButton.Size = new Size((int)_columnWidths[i], _cellHeight);
                                Bitmap bmp = new Bitmap(_cellButton.Width, _cellButton.Height);
                                _cellButton.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                e.Graphics.DrawImage(bmp, new Point((int)_columnLefts[i], tmpTop));

                            }
                            else if(_columnTypes[i].Equals(typeof(DataGridViewCheckBoxColumn)))
                            {
                                // The check box is drawn at 14×14, centred on a white bitmap the
                                // size of the cell.
                                _cellCheckBox.Size = new Size(14, 14);
                                // A cell that holds no bool, such as an unset or database null one, prints
                                // unchecked.
                                _cellCheckBox.Checked = Cel.Value is bool && (bool)Cel.Value;
                                Bitmap bmp = new Bitmap((int)_columnWidths[i], _cellHeight);
                                Graphics tmpGraphics = Graphics.FromImage(bmp);
                                tmpGraphics.FillRectangle(Brushes.White, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                _cellCheckBox.DrawToBitmap(bmp, new Rectangle((bmp.Width - _cellCheckBox.Width) / 2, (bmp.Height - _cellCheckBox.Height) / 2, _cellCheckBox.Width, _cellCheckBox.Height));
                                e.Graphics.DrawImage(bmp, new Point((int)_columnLefts[i], tmpTop));

                            }
                            else if(_columnTypes[i].Equals(typeof(DataGridViewComboBoxColumn)))
                            {
                                _cellComboBox.Size = new Size((int)_columnWidths[i], _cellHeight);
                                Bitmap bmp = new Bitmap(_cellComboBox.Width, _cellComboBox.Height);
                                _cellComboBox.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                e.Graphics.DrawImage(bmp, new Point((int)_columnLefts[i], tmpTop));
                                // The combo box text is inset by 1 on the left and narrowed by 16
                                // so it stays clear of the drop-down arrow drawn in the bitmap.
                                e.Graphics.DrawString(Convert.ToString(Cel.Value), (Cel.InheritedStyle.Font ?? _control.Font), new SolidBrush(Cel.InheritedStyle.ForeColor), new RectangleF((int)_columnLefts[i] + 1, tmpTop, (int)_columnWidths[i] - 16, _cellHeight), _stringFormatComboBox);

                            }
                            else if(_columnTypes[i].Equals(typeof(DataGridViewImageColumn)))
                            {
                                Rectangle CelArea = new Rectangle((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _cellHeight);
                                // The image is drawn at its natural size and centred in the cell.
                                // An image larger than the cell extends beyond it.
                                Size ImgSize = ((Image)(Cel.FormattedValue)).Size;
                                e.Graphics.DrawImage((Image)Cel.FormattedValue, new Rectangle((int)_columnLefts[i] + (CelArea.Width - ImgSize.Width) / 2, tmpTop + (CelArea.Height - ImgSize.Height) / 2, ((Image)(Cel.FormattedValue)).Width, ((Image)(Cel.FormattedValue)).Height));
                            }
                            // Every visible cell gets a black border, whichever branch drew it,
                            // including none.
                            e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)_columnLefts[i], tmpTop, (int)_columnWidths[i], _cellHeight));
                            i++;
                        }
                    }

                    tmpTop += _cellHeight;
                    _rowPos++;
                    // Rows are counted only on page 1. That count then stands for the rows per
                    // page in every footer.
                    if(_pageNo == 1)
                    {
                        _rowsPerPage = _rowsPerPage + 1;
                    }
                }
            }
            // If page 1 printed no rows, for example an empty grid, the method returns without a
            // footer and HasMorePages keeps its default of false.
            if(_rowsPerPage == 0)
                return;

            DrawFooter(e, _rowsPerPage);
            e.HasMorePages = false;
        }

        /// <summary>
        /// Total pages is the row count divided by RowsPerPage, rounded up. For example, 45 rows
        /// with 20 on page 1 give 3, so the second page reads "2 / 3".
        /// </summary>
        private void DrawFooter(PrintPageEventArgs e, int RowsPerPage)
        {
            double cntRow = 0;
            if(_printAllRows)
            {
                // The new-row placeholder, when present, is the last row and is left out of the
                // count.
                if(_control.Rows[_control.Rows.Count - 1].IsNewRow)
                {
                    cntRow = _control.Rows.Count - 1;
                }
                else
                {
                    cntRow = _control.Rows.Count;
                }
            }
            else
            {
                cntRow = _control.SelectedRows.Count;
            }

            string footerStr = _pageNo.ToString() + " / " + Math.Ceiling(cntRow / RowsPerPage).ToString();
            // The footer is centred horizontally and placed 31 below the bottom margin.
            e.Graphics.DrawString(footerStr, _control.Font, Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(footerStr, _control.Font, e.MarginBounds.Width).Width) / 2, e.MarginBounds.Top + e.MarginBounds.Height + 31);
        }
    }
}

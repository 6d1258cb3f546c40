/*
 * Prints a ListView through a PrintDocument, splitting it down into pages of rows and across into
 * pages of columns. PreparePrint runs at BeginPrint and converts column widths from screen pixels
 * to hundredths of an inch using the control's DPI. Each OnPrintPage call draws the title, the
 * page number, a header row and as many rows as fit. It then stores in _startRow and _startColumn
 * where the next page resumes, and resets them when no page follows so the next run starts over.
 * Print can limit output to the selected items; preview always prints all items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Alrivel.Menhir.Env;


namespace Alrivel.Jade.Pebbles.Printing
{
    public class ListViewPrinter
    {
        private ListView _control = null;
        private PrintDocument _printDoc = new PrintDocument();
        private PrintDialog _printDialog = new PrintDialog();
        private PrintPreviewDialog _previewDialog = new PrintPreviewDialog();
        private PageSetupDialog _setupDialog = new PageSetupDialog();
        /// <summary>
        /// The first row and the first column of the next page to print.
        /// </summary>
        private int _startRow = 0;
        private int _startColumn = 0;
        private int _pageNumber = 1;
        /// <summary>
        /// Replaced in PreparePrint by the control's horizontal DPI; 96 holds only until then.
        /// </summary>
        private float _dpi = 96;
        private bool _printSelection = false;
        private bool _fitToPage = false;
        private string _title = string.Empty;
        /// <summary>
        /// Total list width and per-column widths in hundredths of an inch, set by PreparePrint.
        /// </summary>
        private float _listWidth = 0;
        private float[] _columnsWidth = null;


        public ListViewPrinter(ListView control, string title, bool fitToPage)
        {
            _control = control;
            _title = title;
            _fitToPage = fitToPage;

            _printDoc.BeginPrint += new PrintEventHandler(OnBeginPrint);
            _printDoc.PrintPage += new PrintPageEventHandler(OnPrintPage);

            _setupDialog.Document = _printDoc;
            _previewDialog.Document = _printDoc;
            _printDialog.Document = _printDoc;
            // On an X64 platform the print dialog is switched to its extended form.
            if(Computer.OperationSystem.Architecture == PlatformKind.X64)
            {
                _printDialog.UseEXDialog = true;
            }
            _printDialog.AllowSomePages = false;
        }

        /// <summary>
        /// Shows the page setup dialog
        /// </summary>
        public void PageSetup()
        {
            _setupDialog.ShowDialog();
        }

        /// <summary>
        /// Shows the page preview
        /// </summary>
        public void PrintPreview()
        {
            PrintPreview(null);
        }

        public void PrintPreview(IWin32Window owner)
        {
            _printDoc.DocumentName = "List View";
            _pageNumber = 1;
            _printSelection = false;
            _previewDialog.ShowDialog(owner);
        }

        public void Print()
        {
            // The Selection range is offered only while at least one item is selected. The chosen
            // range then decides whether GetItemsCount and GetItem read the selected items or all
            // items.
            _printDialog.AllowSelection = _control.SelectedItems.Count > 0;
            if(_printDialog.ShowDialog(_control) == DialogResult.OK)
            {
                _printDoc.DocumentName = _title;
                _printSelection = _printDialog.PrinterSettings.PrintRange == PrintRange.Selection;
                _pageNumber = 1;
                _printDoc.Print();
            }
        }

        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            PreparePrint();
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // An empty list, or a start row already past the end, ends printing with nothing
            // drawn.
            int itemsCount = GetItemsCount();
            if(itemsCount <= 0 || _startRow >= itemsCount)
            {
                e.HasMorePages = false;
                return;
            }

            int stopColumn = 0;
            float left = 0;
            float top = 0;

            float padding = 4;
            float scale = 1;
            float rowHeight = 0;
            float columnWidth = 0;
            RectangleF rect;
            RectangleF clip;
            bool singlePage = false;

            Graphics g = e.Graphics;
            if(g.VisibleClipBounds.X < 0)
            {
                // When the visible clip starts at a negative x, the margin bounds are rescaled by
                // 100/_dpi.
                rect = e.MarginBounds;
                rect = new RectangleF(rect.X / _dpi * 100, rect.Y / _dpi * 100, rect.Width / _dpi * 100, rect.Height / _dpi * 100);
            }
            else
            {
                // Otherwise the margins are shifted left and up by half the difference between the
                // page size and the printable area.
                rect = new RectangleF(e.MarginBounds.Left -
                             (e.PageBounds.Width -
                              g.VisibleClipBounds.Width) / 2,
                            e.MarginBounds.Top -
                             (e.PageBounds.Height -
                              g.VisibleClipBounds.Height) / 2,
                            e.MarginBounds.Width,
                            e.MarginBounds.Height);
            }
            // Shrinks the area by two lines of the list font at both the top and the bottom,
            // leaving room for the title and page-number lines drawn in rect.
            clip = RectangleF.Inflate(rect, 0, -2 * _control.Font.GetHeight(g));

            //Draw Title
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            g.DrawString(_title, _control.Font, Brushes.Black, rect, format);

            //Draw page number
            format.LineAlignment = StringAlignment.Far;
            g.DrawString("Page " + _pageNumber.ToString(), _control.Font, Brushes.Black, rect, format);

            // Scaling is considered only on a page that starts at column 0; on other pages scale
            // stays 1. For example, a list 1000 wide and a clip 650 wide give a scale of 0.65.
            if(_startColumn == 0)
            {
                if(_fitToPage && _listWidth > clip.Width)
                {
                    scale = (clip.Width / _listWidth);
                }
            }
            // Dividing rect and clip by the scale means that, after ScaleTransform, they still
            // cover the same area of the page.
            rect = new RectangleF(rect.X / scale, rect.Y / scale, rect.Width / scale, rect.Height / scale);
            clip = new RectangleF(clip.X / scale, clip.Y / scale, clip.Width / scale, clip.Height / scale);
            g.ScaleTransform(scale, scale);
            // Print graphics work in hundredths of an inch, matching _columnsWidth.

            stopColumn = 0;
            top = clip.Top;

            //Draw headers
            Brush brush = new SolidBrush(Color.LightGray);
            Font boldFont = new Font(_control.Font, FontStyle.Bold);
            // The header row is three lines of the bold font tall.
            rowHeight = boldFont.GetHeight(g) * 3;
            left = clip.Left;
            // Headers are drawn from _startColumn onward until a column would pass the clip's
            // right edge.
            for(int i = _startColumn; i < _control.Columns.Count; i++)
            {
                ColumnHeader c = _control.Columns[i];
                columnWidth = _columnsWidth[i];

                if(left + columnWidth <= clip.Right)
                {
                    g.FillRectangle(brush, left, top, columnWidth, rowHeight);
                    g.DrawRectangle(Pens.Black, left, top, columnWidth, rowHeight);

                    StringFormat format2 = new StringFormat();
                    switch(c.TextAlign)
                    {
                    case HorizontalAlignment.Left:
                        format2.Alignment = StringAlignment.Near; break;
                    case HorizontalAlignment.Center:
                        format2.Alignment = StringAlignment.Center; break;
                    case HorizontalAlignment.Right:
                    default:
                        format2.Alignment = StringAlignment.Far; break;
                    }
                    format2.LineAlignment = StringAlignment.Center;
                    format2.FormatFlags = StringFormatFlags.NoWrap;
                    format2.Trimming = StringTrimming.EllipsisCharacter;
                    RectangleF rect2 = new RectangleF(left + padding, top, columnWidth - 1 - padding * 2, rowHeight);
                    g.DrawString(c.Text, boldFont, Brushes.Black, rect2, format2);
                    left += columnWidth;
                }
                else
                {
                    // If even the first column can't fit, singlePage stops any further pages.
                    if(i == _startColumn) singlePage = true;
                    // stopColumn records the first column that didn't fit, so the next page starts
                    // from it.
                    stopColumn = i;
                    break;
                }
            }
            top += rowHeight;

            //Draw items
            int row;
            for(row = _startRow; row < itemsCount; row++)
            {
                ListViewItem item = GetItem(row);
                // The screen row height is converted to hundredths of an inch, plus 5. For
                // example, 17 px at 96 DPI gives 17/96×100+5 ≈ 22.7.
                rowHeight = item.Bounds.Height / _dpi * 100 + 5;
                // Only whole rows are drawn; the first row that would pass the clip bottom stops
                // the page.
                if(top + rowHeight > clip.Bottom)
                {
                    break;
                }
                left = clip.Left;
                // Cells follow the same width test as the headers, so each row ends at the same
                // column as the header row.
                for(int j = _startColumn; j < _control.Columns.Count; j++)
                {
                    ColumnHeader c = _control.Columns[j];
                    columnWidth = _columnsWidth[j];
                    if(left + columnWidth <= clip.Right)
                    {
                        g.DrawRectangle(Pens.Black, left, top, columnWidth, rowHeight);

                        StringFormat format2 = new StringFormat();
                        switch(c.TextAlign)
                        {
                        case HorizontalAlignment.Left:
                            format2.Alignment = StringAlignment.Near; break;
                        case HorizontalAlignment.Center:
                            format2.Alignment = StringAlignment.Center; break;
                        case HorizontalAlignment.Right:
                        default:
                            format2.Alignment = StringAlignment.Far; break;
                        }
                        format2.LineAlignment = StringAlignment.Center;
                        format2.FormatFlags = StringFormatFlags.NoWrap;
                        format2.Trimming = StringTrimming.EllipsisCharacter;
                        // Column 0 comes from the item itself. The others come from SubItems by
                        // column index; a missing subitem prints as empty text.
                        string text = j == 0 ? item.Text : (j < item.SubItems.Count ? item.SubItems[j].Text : string.Empty);
                        Font font = j == 0 ? item.Font : (j < item.SubItems.Count ? item.SubItems[j].Font : item.Font);
                        RectangleF rect2 = new RectangleF(left + padding, top, columnWidth - 1 - padding * 2, rowHeight);
                        g.DrawString(text, font, Brushes.Black, rect2, format2);
                        left += columnWidth;
                    }
                    else
                    {
                        stopColumn = j;
                        break;
                    }
                }
                top += rowHeight;
            }

            // If every remaining column fitted, the next page moves on to the next row and starts
            // again at column 0. Otherwise _startRow is kept, and the next page prints the same
            // rows from stopColumn onward.
            if(stopColumn == 0)
            {
                _startRow = row;
            }
            _startColumn = stopColumn;
            _pageNumber++;
            // Another page follows when rows remain after a start row above 0, or when columns
            // remain, unless even the first column of this page didn't fit.
            e.HasMorePages = !singlePage && ((_startRow < itemsCount && _startRow > 0) || _startColumn > 0);
            if(!e.HasMorePages)
            {
                // When no page follows, the counters go back to their starting values so the next
                // print or preview begins at page 1, row 0 and column 0.
                _pageNumber = 1;     // reset page number
                _startRow = 0;       // reset row
                _startColumn = 0;    // reset col
            }

            brush.Dispose();
        }

        /// <summary>
        /// GetItemsCount and GetItem both switch on _printSelection, so indexes below the count
        /// always refer to the same collection.
        /// </summary>
        private int GetItemsCount()
        {
            if(_printSelection)
                return _control.SelectedItems.Count;
            else
                return _control.Items.Count;
        }

        private ListViewItem GetItem(int index)
        {
            if(_printSelection)
                return _control.SelectedItems[index];
            else
                return _control.Items[index];
        }

        private void PreparePrint()
        {
            // Runs at the start of every print or preview, so widths follow the current columns
            // and the current screen DPI.
            _listWidth = 0;
            _columnsWidth = new float[_control.Columns.Count];

            Graphics g = _control.CreateGraphics();
            _dpi = g.DpiX;
            g.Dispose();

            for(int i = 0; i < _control.Columns.Count; i++)
            {
                // Pixels divided by DPI, times 100, plus 1. For example, a 150 px column at 96 DPI
                // becomes 157.25.
                float colWidth = (float)_control.Columns[i].Width / _dpi * 100 + 1;
                _listWidth += colWidth;
                _columnsWidth[i] = colWidth;
            }
            // One more unit is added to the total after summing the columns.
            _listWidth++;
        }
    }
}

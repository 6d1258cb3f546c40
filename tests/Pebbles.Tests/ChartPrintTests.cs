using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Chart;
using Alrivel.Jade.Pebbles.Printing;
using Security.Tests.Shared;
using Xunit;

namespace Pebbles.Tests
{
    public class ChartPrintTests : IClassFixture<PrivateCups>
    {
        private static bool IsNear(Color expected, Color actual)
        {
            return Math.Abs(expected.R - actual.R) + Math.Abs(expected.G - actual.G) + Math.Abs(expected.B - actual.B) < 30;
        }

        private static Bitmap Draw(SimpleChart chart)
        {
            var bitmap = new Bitmap(chart.Width, chart.Height);
            chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, chart.Size));
            return bitmap;
        }

        private static SimpleChart CreateChart(params float[] values)
        {
            var colors = new[] { Color.Red, Color.Lime, Color.Blue };
            var chart = new SimpleChart { Size = new Size(200, 150), BackColor = Color.White, ValueText = SimpleChart.FigureTextType.None };
            for (int i = 0; i < values.Length; i++)
                chart.Values.Add(new SimpleChartDataValue { Value = values[i], Label = "V" + i, FillColor = colors[i] });
            return chart;
        }

        [Fact]
        public void SimpleChartDrawsBarsScaledToTheLargestValue()
        {
            using (SimpleChart chart = CreateChart(10, 20, 40))
            using (Bitmap bitmap = Draw(chart))
            {
                // Slots are 64 wide from x = 5; the chart is 140 high above the baseline at 145.
                Assert.True(IsNear(Color.Red, bitmap.GetPixel(35, 130)));
                Assert.True(IsNear(Color.White, bitmap.GetPixel(35, 100)));
                Assert.True(IsNear(Color.Lime, bitmap.GetPixel(99, 90)));
                Assert.True(IsNear(Color.White, bitmap.GetPixel(99, 60)));
                Assert.True(IsNear(Color.Blue, bitmap.GetPixel(163, 10)));
            }
        }

        [Fact]
        public void SimpleChartDrawsNegativeBarsBelowTheBaseline()
        {
            using (SimpleChart chart = CreateChart(20, -10, 40))
            using (Bitmap bitmap = Draw(chart))
            {
                // The span 50 fills 140 pixels, so the baseline sits 28 above the bottom frame at
                // 117: the 20 rises to 61, the -10 hangs down to 145 in the second slot.
                Assert.True(IsNear(Color.Red, bitmap.GetPixel(35, 70)));
                Assert.True(IsNear(Color.White, bitmap.GetPixel(35, 125)));
                Assert.True(IsNear(Color.Lime, bitmap.GetPixel(99, 130)));
                Assert.True(IsNear(Color.White, bitmap.GetPixel(99, 110)));
                Assert.True(IsNear(Color.Blue, bitmap.GetPixel(163, 10)));
            }
        }

        [Fact]
        public void SimpleChartDrawsPieSlicesByShare()
        {
            using (SimpleChart chart = CreateChart(1, 1, 2))
            {
                chart.ChartType = SimpleChart.ChartTypeType.PieChart;
                using (Bitmap bitmap = Draw(chart))
                {
                    // Slices run clockwise from 3 o'clock: a quarter, a quarter, then the top half.
                    Assert.True(IsNear(Color.Red, bitmap.GetPixel(130, 100)));
                    Assert.True(IsNear(Color.Lime, bitmap.GetPixel(70, 100)));
                    Assert.True(IsNear(Color.Blue, bitmap.GetPixel(100, 40)));
                }
            }
        }

        /// <summary>
        /// Shows the control's print preview and renders its pages as the dialog does.
        /// </summary>
        private static Bitmap[] PreviewPages(Control control, Action preview)
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                PreviewPageInfo[] pages = null;
                Gui.WhenShown<PrintPreviewDialog>(dialog =>
                {
                    var controller = new PreviewPrintController();
                    dialog.Document.PrintController = controller;
                    dialog.Document.Print();
                    pages = controller.GetPreviewPageInfo();
                    dialog.Close();
                });
                preview();
                return pages.Select(p => (Bitmap)p.Image).ToArray();
            }
        }

        /// <summary>
        /// True when the area holds dark pixels, that is printed text.
        /// </summary>
        private static bool HasText(Bitmap page, Rectangle area)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        [Fact]
        public void DataGridViewPrinterMakesAPrintPreviewDocument()
        {
            var grid = new DataGridView();
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Value", "Value");
            // Its cells stay unset, as in a new row.
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Done" });
            for (int i = 0; i < 100; i++)
                grid.Rows.Add("row " + i, i);

            Bitmap[] pages = PreviewPages(grid, () => new DataGridViewPrinter(grid, "Report", true).PrintPreview());

            // About 40 rows fit on a page; each page starts with the shaded header row at the
            // top margin (100), which holds the headings, and the rows follow below it.
            Assert.Equal(3, pages.Length);
            foreach (Bitmap page in pages)
            {
                Assert.Equal(Color.LightGray.ToArgb(), page.GetPixel(105, 105).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(105, 95).ToArgb());
                Assert.True(HasText(page, new Rectangle(102, 102, 40, 21)));
                Assert.True(HasText(page, new Rectangle(102, 128, 40, 17)));
            }
        }

        [Fact]
        public void DataGridViewPrinterPrintsARowTallerThanThePageOnAPageOfItsOwn()
        {
            var grid = new DataGridView();
            grid.Columns.Add("Name", "Name");
            grid.Rows.Add("tall");
            grid.Rows.Add("row");
            grid.Rows[0].Height = 2000;

            Assert.Equal(2, PrintPages(new DataGridViewPrinter(grid, "Report", true)).Length);
        }

        [Fact]
        public void ListViewPrinterPrintsHeaderAndRows()
        {
            var list = new ListView { View = View.Details };
            list.Columns.Add("Name", 150);
            list.Columns.Add("Value", 100);
            for (int i = 0; i < 60; i++)
                list.Items.Add(new ListViewItem(new[] { "row " + i, i.ToString() }));

            Bitmap[] pages = PreviewPages(list, () => new ListViewPrinter(list, "Report", true).PrintPreview());

            // 40 rows fit on a page; below the title the shaded header row holds the headings and
            // the first row follows at 164.
            Assert.Equal(2, pages.Length);
            foreach (Bitmap page in pages)
            {
                Assert.Equal(Color.LightGray.ToArgb(), page.GetPixel(105, 130).ToArgb());
                Assert.True(HasText(page, new Rectangle(102, 128, 40, 34)));
                Assert.True(HasText(page, new Rectangle(102, 166, 40, 18)));
            }
        }

        /// <summary>
        /// Prints as the printer's preview does, straight into page images; a print that does not
        /// end is cut off after 10 pages.
        /// </summary>
        private static Bitmap[] PrintPages(object printer)
        {
            var document = (PrintDocument)printer.GetType().GetField("_printDoc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer);
            int printed = 0;
            document.PrintPage += (s, e) => e.HasMorePages &= ++printed < 10;
            var controller = new PreviewPrintController();
            document.PrintController = controller;
            document.Print();
            return controller.GetPreviewPageInfo().Select(p => (Bitmap)p.Image).ToArray();
        }

        [Fact]
        public void ListViewPrinterPrintsItemsWithFewerSubitemsThanColumns()
        {
            var list = new ListView { View = View.Details };
            list.Columns.Add("Name", 150);
            list.Columns.Add("Value", 100);
            list.Items.Add("row");

            Bitmap[] pages = PrintPages(new ListViewPrinter(list, "Report", true));

            Assert.True(HasText(pages.Single(), new Rectangle(102, 166, 40, 18)));
        }

        [Fact]
        public void ListViewPrinterEndsWhenALaterColumnIsWiderThanThePage()
        {
            var list = new ListView { View = View.Details };
            list.Columns.Add("Name", 150);
            list.Columns.Add("Wide", 2000);
            list.Items.Add(new ListViewItem(new[] { "row", "value" }));

            // The name column fills the first page; the wide column never fits, so the second page
            // ends the print.
            Assert.Equal(2, PrintPages(new ListViewPrinter(list, "Report", false)).Length);
        }
    }
}

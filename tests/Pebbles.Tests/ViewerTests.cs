using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;
using Xunit;

namespace Pebbles.Tests
{
    /// <summary>
    /// HTTP server on 127.0.0.1 and a free port: answers GET from its pages and keeps the bodies
    /// of POST requests.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;
        public readonly Dictionary<string, byte[]> Pages = new Dictionary<string, byte[]>();
        public readonly List<string> Posts = new List<string>();
        public readonly string Root;

        public LocalHttpServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Root);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                byte[] body;
                if (context.Request.HttpMethod == "POST")
                {
                    using (var reader = new StreamReader(context.Request.InputStream))
                        lock (Posts) Posts.Add(reader.ReadToEnd());
                    body = Encoding.ASCII.GetBytes("ok");
                }
                else if (!Pages.TryGetValue(context.Request.Url.AbsolutePath, out body))
                {
                    context.Response.StatusCode = 404;
                    body = new byte[0];
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    public class ViewerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pebbles-viewer-" + Guid.NewGuid().ToString("N"));

        public ViewerTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static Form Host(Control control)
        {
            var form = new Form { ClientSize = control.Size };
            control.Location = Point.Empty;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static Bitmap Filled(int width, int height, Color color)
        {
            var bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(color);
            return bitmap;
        }

        private static Bitmap Snapshot(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private static bool IsNear(Color expected, Color actual)
        {
            return Math.Abs(expected.R - actual.R) + Math.Abs(expected.G - actual.G) + Math.Abs(expected.B - actual.B) < 30;
        }

        [Fact]
        public void WebBannerPictureBoxLoadsTheBannerListAndShowsItsImage()
        {
            using (var server = new LocalHttpServer())
            using (var png = new MemoryStream())
            {
                Filled(20, 10, Color.Red).Save(png, ImageFormat.Png);
                server.Pages["/banner.png"] = png.ToArray();
                server.Pages["/list.txt"] = Encoding.ASCII.GetBytes("no separator here\n" + server.Root + "banner.png|" + server.Root + "go?to=shop|x\n");
                var banner = new WebBannerPictureBox { Size = new Size(100, 50) };
                using (Form form = Host(banner))
                {
                    banner.FillWebImages(new Uri(server.Root + "list.txt"));

                    Assert.Equal(new Uri(server.Root + "banner.png"), banner.WebImages.Single().ImageAddress);
                    Assert.Equal(new Uri(server.Root + "go?to=shop|x"), banner.WebImages.Single().LinkAddress);

                    banner.Start();
                    Gui.PumpUntil(() => banner.Image != null);
                    banner.Stop();

                    Assert.Equal(new Size(20, 10), banner.Image.Size);
                    Assert.True(IsNear(Color.Red, ((Bitmap)banner.Image).GetPixel(5, 5)));
                }
            }
        }

        [Fact]
        public void ExceptionInspectorPostsTheReportUnlessTheTypeIsIgnored()
        {
            using (var server = new LocalHttpServer())
            using (var inspector = new ExceptionInspector())
            {
                inspector.Message = "While saving";
                inspector.Exception = new InvalidOperationException("disk is full >>>>>");

                Assert.Contains("While saving", Gui.Find<TextBox>(inspector, "messageBox").Text);
                Assert.Contains("disk is full", Gui.Find<TextBox>(inspector, "messageBox").Text);
                Assert.True(inspector.SendByHttpPost(server.Root + "report"));

                string post = server.Posts.Single();
                string data = post.Substring(post.IndexOf("&data=", StringComparison.Ordinal) + 6);
                string report = Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(data)));
                Assert.Contains("Machine: " + Environment.MachineName, report);
                Assert.Contains("disk is full >>>>>", report);

                inspector.InstanceIgnoreExceptionTypesOnSend.Add(typeof(SystemException));
                Assert.False(inspector.SendByHttpPost(server.Root + "report"));
                Assert.Single(server.Posts);
            }
        }

        [Fact]
        public void AboutControlDescribesTheGivenAssembly()
        {
            var pebbles = typeof(Alrivel.Jade.Pebbles.Chart.SimpleChart).Assembly;
            string info = AboutControl.GetFormatedAssemblyInfo(pebbles);
            Assert.Contains("Product:" + Environment.NewLine + "       Alrivel.Jade.Pebbles", info);
            Assert.Contains(pebbles.GetName().Version.ToString(), info);
            // The About forms pass null for the program's own assembly.
            Assert.Contains("Version:", AboutControl.GetFormatedAssemblyInfo(null));
        }

        /// <summary>
        /// A file stream that keeps the text of each block read from it.
        /// </summary>
        private sealed class ReadLogStream : FileStream
        {
            public readonly List<string> Reads = new List<string>();

            public ReadLogStream(string path) : base(path, FileMode.Open, FileAccess.Read) { }

            public override int Read(byte[] array, int offset, int count)
            {
                int read = base.Read(array, offset, count);
                if (count > 1) Reads.Add(Encoding.ASCII.GetString(array, offset, read));
                return read;
            }
        }

        [Fact]
        public void LargeFileViewerControlPagesThroughALargeFile()
        {
            string file = Path.Combine(_dir, "large.txt");
            using (var writer = new StreamWriter(file, false, Encoding.ASCII))
                for (int i = 0; i < 200000; i++)
                    writer.Write("{0}line {1:D6} of the generated file", i == 0 ? "" : "\n", i);
            var viewer = new LargeFileViewerControl { Size = new Size(400, 200) };
            using (Form form = Host(viewer))
            using (var stream = new ReadLogStream(file))
            {
                viewer.LoadStream(stream, Encoding.ASCII);
                VScrollBar vertical = viewer.Controls.OfType<VScrollBar>().Single();
                Assert.True(vertical.Enabled);
                Assert.Equal(200000, vertical.Maximum);

                Snapshot(viewer).Dispose();
                Assert.StartsWith("line 000000", stream.Reads.First());

                stream.Reads.Clear();
                vertical.Value = 150000;
                Snapshot(viewer).Dispose();

                Assert.StartsWith("\nline 150000", stream.Reads.First());
                Assert.DoesNotContain(stream.Reads, text => text.Contains("line 149999"));
            }
        }

        [Fact]
        public void DataSetViewerControlShowsAndFiltersTheTables()
        {
            var data = new DataSet();
            DataTable people = data.Tables.Add("People");
            people.Columns.Add("Name");
            people.Columns.Add("Age", typeof(int));
            people.Rows.Add("Ann", 30);
            people.Rows.Add("Bob", 20);
            people.Rows.Add("Cid", 40);
            DataTable cities = data.Tables.Add("Cities");
            cities.Columns.Add("City");
            cities.Rows.Add("Bern");
            var viewer = new DataSetViewerControl { Size = new Size(501, 295) };
            viewer.LoadDataSource(data);
            using (Form form = Host(viewer))
            {
                Func<string[]> shown = () => viewer.Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value.ToString()).ToArray();
                Assert.Equal("People", viewer.CurrentTableName);
                Assert.Equal(new[] { "Ann", "Bob", "Cid" }, shown());

                Gui.Find<TextBox>(viewer, "filterBox").Text = "Age > 25";
                Gui.Find<TextBox>(viewer, "sortBox").Text = "Age DESC";
                Gui.Find<Button>(viewer, "applySelectionBtn").PerformClick();
                Assert.Equal(new[] { "Cid", "Ann" }, shown());

                Gui.Find<Button>(viewer, "deleteSelectionBtn").PerformClick();
                Assert.Equal(new[] { "Ann", "Bob", "Cid" }, shown());

                Gui.Find<TextBox>(viewer, "filterBox").Text = "Age < 25";
                Gui.Find<ComboBox>(viewer, "dataTableComboBox").SelectedItem = "Cities";
                Assert.Equal(new[] { "Bern" }, shown());
                Assert.Equal(string.Empty, viewer.CurrentFilterString);
            }
        }

        [Fact]
        public void FlowDiagramControlSavesAndReloadsADiagram()
        {
            var diagram = new FlowDiagramControl { Size = new Size(660, 441) };
            string xml;
            using (Form form = Host(diagram))
            {
                Control canvas = Gui.Find<Control>(diagram, "canvasPanel");
                Action<string, Point, Point> draw = (tool, from, to) =>
                {
                    ((ToolStripButton)diagram.CanvasToolStrip.Items[tool]).PerformClick();
                    Gui.Raise(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                    Gui.Raise(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                    Gui.Raise(canvas, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
                };
                draw("rectTextElementToolBtn", new Point(20, 20), new Point(120, 80));
                draw("elipseTextElementToolBtn", new Point(200, 150), new Point(300, 210));
                draw("relationElementToolBtn", new Point(60, 50), new Point(250, 180));
                diagram.CanvasSize = new Size(500, 400);
                diagram.DiagramContainer.Elements.OfType<RectangularTextElement>().Single().IsLocked = true;
                var drawnEllipse = diagram.DiagramContainer.Elements.OfType<ElipseTextElement>().Single();
                drawnEllipse.Title = "End";
                drawnEllipse.IsReadOnly = true;

                Assert.True(diagram.HasChanged);
                xml = diagram.SaveToXml();
            }

            var reloaded = new FlowDiagramControl();
            using (Form form = Host(reloaded))
            {
                reloaded.LoadFromXml(xml);

                var elements = reloaded.DiagramContainer.Elements;
                Assert.Equal(3, elements.Count);
                var rectangle = elements.OfType<RectangularTextElement>().Single();
                var ellipse = elements.OfType<ElipseTextElement>().Single();
                var relation = elements.OfType<RelationElement>().Single();
                Assert.Equal(new Rectangle(20, 20, 100, 60), new Rectangle(rectangle.Location, rectangle.Size));
                Assert.Equal(new Rectangle(200, 150, 100, 60), new Rectangle(ellipse.Location, ellipse.Size));
                Assert.Same(rectangle, relation.Element1);
                Assert.Same(ellipse, relation.Element2);
                Assert.Equal(new object[] { true, true, "End" }, new object[] { rectangle.IsLocked, ellipse.IsReadOnly, ellipse.Title });
                Assert.Equal(new Size(500, 400), reloaded.CanvasSize);
                Assert.False(reloaded.HasChanged);
            }
        }

        /// <summary>
        /// Writes an uncompressed RGB TIFF with one page per colour.
        /// </summary>
        private static void WriteTiff(string path, int width, int height, params Color[] pages)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                writer.Write(8);
                const int entries = 10;
                int ifdSize = 2 + entries * 12 + 4;
                int pageSize = ifdSize + 6 + width * height * 3;
                for (int p = 0; p < pages.Length; p++)
                {
                    int ifd = 8 + p * pageSize;
                    int bits = ifd + ifdSize;
                    int pixels = bits + 6;
                    writer.Write((short)entries);
                    Action<short, short, int, int> entry = (tag, type, count, value) => { writer.Write(tag); writer.Write(type); writer.Write(count); writer.Write(value); };
                    entry(256, 4, 1, width);
                    entry(257, 4, 1, height);
                    entry(258, 3, 3, bits);
                    entry(259, 3, 1, 1);
                    entry(262, 3, 1, 2);
                    entry(273, 4, 1, pixels);
                    entry(277, 3, 1, 3);
                    entry(278, 4, 1, height);
                    entry(279, 4, 1, width * height * 3);
                    entry(284, 3, 1, 1);
                    writer.Write(p + 1 < pages.Length ? ifd + pageSize : 0);
                    writer.Write(new short[] { 8, 8, 8 }.SelectMany(BitConverter.GetBytes).ToArray());
                    for (int i = 0; i < width * height; i++)
                        writer.Write(new[] { pages[p].R, pages[p].G, pages[p].B });
                }
            }
        }

        [Fact]
        public void ImageViewerControlLoadsAMultipageTiffAndZooms()
        {
            string file = Path.Combine(_dir, "pages.tif");
            WriteTiff(file, 40, 30, Color.Red, Color.Blue);
            var viewer = new ImageViewerControl { Size = new Size(300, 250) };
            using (Form form = Host(viewer))
            {
                var picture = Gui.Find<PictureBox>(viewer, "pictureBox");
                ToolStripItemCollection menu = viewer.Controls.OfType<MenuStrip>().Single().Items;
                viewer.LoadImage(file);

                Assert.True(menu["multipageScrollRightMenuItem"].Visible);
                Assert.True(IsNear(Color.Red, ((Bitmap)picture.Image).GetPixel(5, 5)));

                menu["multipageScrollRightMenuItem"].PerformClick();
                Assert.True(IsNear(Color.Blue, ((Bitmap)picture.Image).GetPixel(5, 5)));

                // Normal size mode is the drag-and-zoom view: the control paints the image itself.
                ((ToolStripComboBox)menu["sizeModeMenuComboBox"]).SelectedItem = PictureBoxSizeMode.Normal;
                Assert.Null(picture.Image);
                Assert.True(menu["zoomMenuComboBox"].Available);

                ((ToolStripComboBox)menu["zoomMenuComboBox"]).SelectedItem = 200;
                using (Bitmap zoomed = Snapshot(picture))
                    Assert.True(IsNear(Color.Blue, zoomed.GetPixel(70, 50)));

                ((ToolStripComboBox)menu["zoomMenuComboBox"]).SelectedItem = 20;
                using (Bitmap small = Snapshot(picture))
                {
                    Assert.True(IsNear(Color.Blue, small.GetPixel(4, 3)));
                    Assert.False(IsNear(Color.Blue, small.GetPixel(20, 15)));
                }
            }
        }
    }
}

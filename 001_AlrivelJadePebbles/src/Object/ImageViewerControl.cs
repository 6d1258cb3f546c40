/*
 * Shows an image file with a menu for size mode, zoom and paging through multi-page images.
 * LoadImage stores the path and resets the page, then RefreshView reads the file, selects the
 * current page frame and passes the image to SetImage. In Normal size mode ("drag mode") the
 * picture box's own Image is cleared and pictureBox_Paint draws the image itself at a drag offset
 * and zoom percentage. The mouse handlers share three points that track that offset. In the other
 * modes the picture box shows the image directly and the mouse handlers do nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Alrivel.Menhir.Log;

// ReSharper disable LocalizableElement
namespace Alrivel.Jade.Pebbles.Object
{
    public partial class ImageViewerControl : JadeUserControl
    {
        private string _imageFile;
        private Image _image;
        /// <summary>
        /// Number of page frames; set to 1 when the frame count cannot be read.
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// Zero-based page shown; it is kept between 0 and _pageCount - 1 by the scroll handlers.
        /// </summary>
        private int _pageIndex;
        /// <summary>
        /// True only between a mouse down and mouse up in drag mode, so moves without a pressed
        /// button are ignored.
        /// </summary>
        private bool _tracking;

        private bool IsMultiPage => _pageCount > 1;

        /// <summary>
        /// Image origin committed by the last finished drag; _downPoint and _movePoint hold the
        /// press point and latest pointer position of the drag in progress.
        /// </summary>
        private Point _currentPoint = Point.Empty;
        private Point _downPoint = Point.Empty;
        private Point _movePoint = Point.Empty;

        public ImageViewerControl()
        {
            InitializeComponent();

            sizeModeMenuComboBox.Items.Add(PictureBoxSizeMode.Normal);
            sizeModeMenuComboBox.Items.Add(PictureBoxSizeMode.StretchImage);
            sizeModeMenuComboBox.Items.Add(PictureBoxSizeMode.Zoom);
            // Zoom mode is the default, so drag mode and the zoom menu start off.
            sizeModeMenuComboBox.SelectedItem = PictureBoxSizeMode.Zoom;

            // Percentages run from largest to smallest; the mouse wheel relies on this order,
            // where a higher index means a smaller image.
            zoomMenuComboBox.Items.Add(200);
            zoomMenuComboBox.Items.Add(180);
            zoomMenuComboBox.Items.Add(160);
            zoomMenuComboBox.Items.Add(140);
            zoomMenuComboBox.Items.Add(120);
            zoomMenuComboBox.Items.Add(100);
            zoomMenuComboBox.Items.Add(80);
            zoomMenuComboBox.Items.Add(60);
            zoomMenuComboBox.Items.Add(40);
            zoomMenuComboBox.Items.Add(20);
            zoomMenuComboBox.SelectedItem = 60;
            zoomMenuComboBox.Visible = zoomMenuLabel.Visible = IsDragMode;
        }

        /// <summary>
        /// Read errors from the file are not caught here, so they reach the caller.
        /// </summary>
        public void LoadImage(string value)
        {
            _imageFile = value;
            _pageCount = 0;
            _pageIndex = 0;
            RefreshView();
        }

        protected override void Unload()
        {
            base.Unload();

            _imageFile = null;
            _image = null;
            pictureBox.Image = null;
        }

        protected override void WireEvents()
        {
            base.WireEvents();

            pictureBox.Paint += pictureBox_Paint;
            pictureBox.MouseDown += pictureBox_MouseDown;
            pictureBox.MouseMove += pictureBox_MouseMove;
            pictureBox.MouseUp += pictureBox_MouseUp;
            pictureBox.MouseWheel += pictureBox_MouseWheel;

            multipageScrollLeftMenuItem.Click += multipageScrollLeftMenuItem_Click;
            multipageScrollRightMenuItem.Click += multipageScrollRightMenuItem_Click;
            sizeModeMenuComboBox.SelectedIndexChanged += sizeModeMenuComboBox_SelectedIndexChanged;
            zoomMenuComboBox.SelectedIndexChanged += zoomMenuComboBox_SelectedIndexChanged;
        }

        protected override void UnwireEvents()
        {
            base.UnwireEvents();

            pictureBox.Paint -= pictureBox_Paint;
            pictureBox.MouseDown -= pictureBox_MouseDown;
            pictureBox.MouseMove -= pictureBox_MouseMove;
            pictureBox.MouseUp -= pictureBox_MouseUp;
            pictureBox.MouseWheel -= pictureBox_MouseWheel;

            multipageScrollLeftMenuItem.Click -= multipageScrollLeftMenuItem_Click;
            multipageScrollRightMenuItem.Click -= multipageScrollRightMenuItem_Click;
            sizeModeMenuComboBox.SelectedIndexChanged -= sizeModeMenuComboBox_SelectedIndexChanged;
            zoomMenuComboBox.SelectedIndexChanged -= zoomMenuComboBox_SelectedIndexChanged;
        }

        private void RefreshView()
        {
            _image = null;
            // The file is copied into a memory stream that is left open for _image; GDI+ images
            // loaded from a stream may need that stream later, for example to select another
            // frame.
            Stream stream = new MemoryStream(File.ReadAllBytes(_imageFile));
            {
                _image = Image.FromStream(stream);
                try
                {
                    // Formats without a page dimension throw ExternalException, which is treated
                    // as a single page.
                    _pageCount = _image.GetFrameCount(FrameDimension.Page);
                    // For a 3-page file with _pageIndex 2, the third frame becomes active.
                    if (IsMultiPage && _pageIndex < _pageCount)
                        _image.SelectActiveFrame(FrameDimension.Page, _pageIndex);
                }
                catch (ExternalException ex)
                {
                    TraceLog.IgnoreException(ex);
                    _pageCount = 1;
                }
            }
            multipageScrollLeftMenuItem.Visible = multipageScrollRightMenuItem.Visible = IsMultiPage;
            // Reapplies the chosen size mode, since SetImage depends on it.
            pictureBox.SizeMode = (PictureBoxSizeMode)sizeModeMenuComboBox.SelectedItem;

            SetImage();

            pictureBox.Invalidate();
        }

        private void multipageScrollLeftMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Each page step rereads the file through RefreshView.
                _pageIndex = Math.Max(0, _pageIndex - 1);
                RefreshView();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private void multipageScrollRightMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // For 3 pages at index 2 this stays at 2.
                _pageIndex = Math.Min(_pageCount - 1, _pageIndex + 1);
                RefreshView();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private void sizeModeMenuComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                pictureBox.SizeMode = (PictureBoxSizeMode)sizeModeMenuComboBox.SelectedItem;
                // The zoom menu only applies to drag mode, so it is shown only there.
                zoomMenuComboBox.Visible = zoomMenuLabel.Visible = IsDragMode;

                SetImage();

                pictureBox.Invalidate();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private void zoomMenuComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A new zoom puts the image back at the top-left corner.
                ResetDragingMode();

                pictureBox.Invalidate();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private bool IsDragMode => (PictureBoxSizeMode)sizeModeMenuComboBox.SelectedItem == PictureBoxSizeMode.Normal;

        private void SetImage()
        {
            if (IsDragMode)
            {
                // In drag mode the picture box shows no image itself, so pictureBox_Paint is the
                // only drawing and starts from the origin.
                ResetDragingMode();

                pictureBox.Image = null;
            }
            else
            {
                pictureBox.Image = _image;
            }
        }

        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (!IsDragMode) return;

            Cursor = Cursors.SizeAll;
            _tracking = true;
            _downPoint = e.Location;
            _movePoint = e.Location;

            pictureBox.Invalidate();
        }

        private void pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (!IsDragMode) return;

            Cursor = Cursors.Default;
            _tracking = false;
            // Commits the drag offset before the points change.
            _currentPoint = CalcNewLocation();

            // With the press point moved to the release point, down minus move is zero when the
            // release matches the last move, so painting keeps the committed position.
            _downPoint = e.Location;

            pictureBox.Invalidate();
        }

        private void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsDragMode) return;

            if (_tracking)
            {
                _movePoint = e.Location;

                pictureBox.Invalidate();
            }
        }

        private void pictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Only Ctrl plus wheel zooms; switching to Normal turns on drag mode through the size
            // mode handler.
            if (IsControlKeyPressed)
            {
                try
                {
                    sizeModeMenuComboBox.SelectedItem = PictureBoxSizeMode.Normal;
                    int min = 0;
                    int max = zoomMenuComboBox.Items.Count - 1;
                    if (e.Delta < 0)
                    {
                        // Wheel down steps to the next, smaller percentage, such as 60 at index 7
                        // to 40 at index 8, clamped to indexes 0 through 9.
                        zoomMenuComboBox.SelectedIndex = Math.Min(Math.Max(zoomMenuComboBox.SelectedIndex + 1, min), max);
                    }
                    else if (e.Delta > 0)
                    {
                        zoomMenuComboBox.SelectedIndex = Math.Min(Math.Max(zoomMenuComboBox.SelectedIndex - 1, min), max);
                    }
                    pictureBox.Invalidate();
                }
                catch (Exception ex)
                {
                    TraceLog.IgnoreException(ex);
                }
            }
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (!IsDragMode || _image == null) return;

            Rectangle imageRect = new Rectangle(Point.Empty, _image.Size);

            try
            {
                // During a drag the location follows the pointer live without committing it.
                Point newLocation = CalcNewLocation();
                imageRect = new Rectangle(newLocation, _image.Size);

                double rate = Convert.ToDouble(zoomMenuComboBox.SelectedItem);
                if (rate != 100)
                    imageRect = new Rectangle(newLocation, new Size((int)(_image.Width * (rate / 100)), (int)(_image.Height * (rate / 100))));
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
            // If computing the location or zoom throws, the image is still drawn with the
            // rectangle built up to that point.
            e.Graphics.DrawImage(_image, imageRect);
        }

        /// <summary>
        /// Adds the current drag delta to the committed origin: current (10,10), down (100,100),
        /// move (130,90) gives dx -30 and dy 10, so the result is (40,0).
        /// </summary>
        private Point CalcNewLocation()
        {
            int dx = _downPoint.X - _movePoint.X;
            int dy = _downPoint.Y - _movePoint.Y;
            return new Point(_currentPoint.X - dx, _currentPoint.Y - dy);
        }

        /// <summary>
        /// Ends any drag and returns the image to the origin.
        /// </summary>
        private void ResetDragingMode()
        {
            _tracking = false;

            _currentPoint = Point.Empty;
            _downPoint = Point.Empty;
            _movePoint = Point.Empty;
        }
    }
}

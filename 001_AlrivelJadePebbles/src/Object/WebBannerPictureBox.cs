/*
 * A PictureBox that rotates web banner images and opens the banner's link on click. FillWebImages
 * fills WebImages from a downloaded "image|link" text list. Start runs a timer, one minute by
 * default, and each tick has a BackgroundWorker pick a random entry and download its image off the
 * UI thread. The worker stores the pick in _currentPos and the image in _downloadedImage, then
 * marshals the Image assignment back with Invoke. OnClick reads _currentPos to find the link.
 * Failures are logged and hide the control unless VisibleOnException is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Alrivel.Jade.Design;
using Alrivel.Menhir.Log;
using Timer = System.Windows.Forms.Timer;

namespace Alrivel.Jade.Pebbles.Object
{
    public class WebBannerPictureBox : PictureBox
    {
        /// <summary>
        /// Created only at run time; LoadNextImage replaces it with a fresh worker on every load.
        /// </summary>
        private BackgroundWorker _imageLoader;
        private Timer _switchTimer = new Timer();

        /// <summary>
        /// WebBanner图片信息
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<WebBanner> WebImages { get; set; }

        private Random _rand = new Random();
        /// <summary>
        /// -1 means no banner has been picked yet, and OnClick ignores clicks until one is.
        /// </summary>
        private int _currentPos = -1;
        /// <summary>
        /// Written on the worker thread and read by UpdateImageInvoker on the UI thread.
        /// </summary>
        private Image _downloadedImage;

        /// <summary>
        /// 显示失败可见
        /// </summary>
        public bool VisibleOnException { get; set; }

        /// <summary>
        /// 间隔时间
        /// </summary>
        public int IntervalSeconds
        {
            // Timer.Interval is in milliseconds and the getter uses integer division, so 30 stores
            // 30000 and an interval of 1500 reads back as 1.
            get => _switchTimer.Interval / 1000;
            set => _switchTimer.Interval = value * 1000;
        }

        public WebBannerPictureBox()
        {
            InitializeControl();
        }

        /// <summary>
        /// Initializes the Banner
        /// </summary>
        private void InitializeControl()
        {
            _switchTimer.Interval = 60000;

            _switchTimer.Tick += SwitchTimer_Tick;

            WebImages = new List<WebBanner>();

            SizeMode = PictureBoxSizeMode.StretchImage;

            // The worker exists only outside the designer; the tick handler makes the same check
            // before using it.
            if (!DesignMode && !DesignHelper.IsDesignerHosted(this))
            {
                _imageLoader = new BackgroundWorker();
                _imageLoader.DoWork += ImageLoader_DoWork;
            }
        }

        /// <summary>
        /// Downloads the list synchronously on the calling thread and appends to WebImages without
        /// clearing it. Each line is split at its first '|', so "a|b|c" gives image "a" and link
        /// "b|c". Lines without '|' are skipped. An address that is not absolute makes new Uri
        /// throw, which stops parsing and keeps the entries already added.
        /// </summary>
        public void FillWebImages(Uri definitionFileAddress)
        {
            var stringReader = new StringReader(new WebClient().DownloadString(definitionFileAddress));

            string line;

            while ((line = stringReader.ReadLine()) != null)
            {
                var separatorIndex = line.IndexOf('|');

                if (separatorIndex != -1)
                {
                    var imageAdd = line.Substring(0, separatorIndex);

                    var linkAdd = line.Substring(separatorIndex + 1);

                    WebImages.Add(new WebBanner(imageAdd, linkAdd));
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the SwitchTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SwitchTimer_Tick(object sender, EventArgs e)
        {
            if (DesignMode || DesignHelper.IsDesignerHosted(this))
            {
                return;
            }
            // Start is reached only when LoadNextImage returns normally, so an exception here
            // leaves the timer stopped.
            _switchTimer.Stop();
            try
            {
                LoadNextImage();
                _switchTimer.Start();
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
                if (!VisibleOnException)
                {
                    // The tick already runs on the UI thread; Invoke simply runs the setter there.
                    Invoke(new MethodInvoker(SetInvisibleInvoker));
                }
            }
        }

        private void LoadNextImage()
        {
            // A tick that arrives while a download is still running is skipped rather than queued.
            if (_imageLoader.IsBusy == false)
            {
                _imageLoader = new BackgroundWorker();
                _imageLoader.DoWork += ImageLoader_DoWork;

                _imageLoader.RunWorkerAsync();
            }
        }

        private void ImageLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // With an empty list nothing happens and the current image stays.
                if (WebImages.Count != 0)
                {
                    // The upper bound is exclusive: with 3 entries the index is 0, 1 or 2, and the
                    // same entry can repeat.
                    _currentPos = _rand.Next(0, WebImages.Count);
                    _downloadedImage = DownloadImage(WebImages[_currentPos].ImageAddress);

                    // The Image property must be set on the control's thread, hence the marshalled
                    // call.
                    Invoke(new MethodInvoker(UpdateImageInvoker));
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
                // Errors here are caught inside the worker, so the timer keeps running and the
                // next tick tries again.
                if (!VisibleOnException)
                {
                    Invoke(new MethodInvoker(SetInvisibleInvoker));
                }
            }
        }

        private void SetInvisibleInvoker() => Visible = false;

        private void UpdateImageInvoker() => Image = _downloadedImage;

        public void Start()
        {
            // The first image loads at once instead of after a full interval.
            _switchTimer.Enabled = true;
            _switchTimer.Start();
            LoadNextImage();
        }

        public void Stop()
        {
            // A download already in progress is not cancelled and can still set the image.
            _switchTimer.Stop();
            _switchTimer.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _switchTimer.Stop();
                _switchTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Downloads the web image.
        /// </summary>
        /// <param name="webUrl">The web URL.</param>
        /// <returns>The image downloaded</returns>
        private Image DownloadImage(Uri webUrl)
        {
            var client = new WebClient();

            var bytes = client.DownloadData(webUrl);
            Image image;
            // An empty response returns null, which clears the displayed image.
            if (bytes.Length != 0)
            {
                // The stream is kept open because the image reads from it for its whole life.
                MemoryStream stream = new MemoryStream(bytes, 0, bytes.Length);
                {
                    // Write fills the stream's own buffer and leaves Position at the end, so it is
                    // reset before decoding.
                    stream.Write(bytes, 0, bytes.Length);

                    //Readjust the position
                    stream.Position = 0;
                    // The second argument asks GDI+ to use colour management data embedded in the
                    // image.
                    image = Image.FromStream(stream, true);
                }
            }
            else
            {
                return null;
            }
            return image;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if (_currentPos != -1)
                {
                    var link = WebImages[_currentPos].LinkAddress;
                    if (IsWebLink(link))
                    {
                        // Only absolute http or https links are opened; any other link is ignored
                        // without notice.
                        Alrivel.Menhir.Utils.ProcessManager.Start(link.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        private static bool IsWebLink(Uri link) =>
            link != null && link.IsAbsoluteUri &&
            (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps);

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Cursor = Cursors.Hand;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
        }

        public class WebBanner
        {
            public Uri ImageAddress { get; set; }

            public Uri LinkAddress { get; set; }

            /// <summary>
            /// The single-address constructors use the image address as the click link too.
            /// </summary>
            public WebBanner(string imageAddress)
                : this(imageAddress, imageAddress)
            {
            }

            public WebBanner(Uri imageAddress)
                : this(imageAddress, imageAddress)
            {
            }

            /// <summary>
            /// new Uri throws for strings that are not absolute addresses, so such a line fails in
            /// FillWebImages.
            /// </summary>
            public WebBanner(string imageAddress, string linkAddress) :
                this(new Uri(imageAddress), new Uri(linkAddress))
            {
            }

            public WebBanner(Uri imageAddress, Uri linkAddress)
            {
                ImageAddress = imageAddress;
                LinkAddress = linkAddress;
            }
        }
    }
}

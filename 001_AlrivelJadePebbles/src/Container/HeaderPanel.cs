/*
 * Panel that paints a header band across its top. The band is a horizontal gradient HeaderHeight
 * pixels tall, with an optional image at the left margin and a caption, each centred vertically in
 * the band. Every appearance property stores its value and invalidates the panel without its child
 * controls, so the next paint uses the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Alrivel.Jade.Pebbles.Container {
	[Obsolete("Use JadeGroupBox")]
	public class HeaderPanel : Panel {
		private Color _headerColorBegin = Color.LightSteelBlue;
		private Color _headerColorEnd = Color.White;
		private Color _headerFontColor = Color.Black;
		private Font _headerFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
		private string _headerText = "My Header";
		private int _headerHeight = 30;
		private Image _headerImage = null;
		private int _headerLeftMargin = 5;

		[Category("Appearance")][Localizable(true)]
		public Color HeaderColorBegin {
			get {return _headerColorBegin;}
			set {
				_headerColorBegin = value;
				this.Invalidate(false);
			}
		}
		[Category("Appearance")][Localizable(true)]
		public Color HeaderColorEnd {
			get { return _headerColorEnd; }
			set {
				_headerColorEnd = value;
				this.Invalidate(false);
			}
		}
		[Category("Appearance")][Localizable(true)]
		public Color HeaderFontColor {
			get { return _headerFontColor; }
			set {
				_headerFontColor = value;
				this.Invalidate(false);
			}
		}
		[Category("Appearance")][Localizable(true)]
		public Font HeaderFont {
			get { return _headerFont; }
			set {
				_headerFont = value;
				this.Invalidate(false);
			}
		}
		[Category("Data")][Localizable(true)]
		public string HeaderText {
			get { return _headerText; }
			set {
				_headerText = value;
				this.Invalidate(false);
			}
		}
		[Category("Data")][Localizable(true)]
		public Image HeaderImage {
			get { return _headerImage; }
			set {
				_headerImage = value;
				this.Invalidate(false);
			}
		}
		[Category("Layout")][Localizable(true)]
		public int HeaderHeight {
			get { return _headerHeight; }
			set {
				_headerHeight = value;
				this.Invalidate(false);
			}
		}
		[Category("Layout")][Localizable(true)]
		public int HeaderLeftMargin {
			get { return _headerLeftMargin; }
			set {
				_headerLeftMargin = value;
				this.Invalidate(false);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			Point p1 = new Point(0, 0);
			Point p2 = new Point(this.Width, 0);

			// The gradient runs left to right, from HeaderColorBegin at x = 0 to HeaderColorEnd at
			// the panel's right edge. Below the band, the panel keeps its normal background.
			Brush b = new LinearGradientBrush(p1, p2, HeaderColorBegin, _headerColorEnd);
			e.Graphics.FillRectangle(b, 0, 0, this.Width, HeaderHeight);

			int x = 0;
			if (HeaderImage != null) {
				x = HeaderImage.Width + HeaderLeftMargin;
				// Centres the image vertically. With HeaderHeight 30 and a 16-pixel image, y = 15
				// - 8 = 7.
				Point imgPnt = new Point(HeaderLeftMargin, HeaderHeight / 2 - HeaderImage.Height / 2);
				e.Graphics.DrawImageUnscaledAndClipped(HeaderImage, new Rectangle(imgPnt, HeaderImage.Size));
			}

			Brush fontBrush = new SolidBrush(HeaderFontColor);
			Size textSize = e.Graphics.MeasureString(HeaderText, HeaderFont).ToSize();
			// When there is an image, the margin is added twice. A 16-pixel image with margin 5
			// gives x = 21, so the text starts at 26, 5 pixels right of the image's end. With no
			// image, the text starts at 5.
			Point textPoint = new Point(HeaderLeftMargin + x, HeaderHeight / 2 - textSize.Height / 2);
			e.Graphics.DrawString(HeaderText, HeaderFont, fontBrush, textPoint);
		}
	}
}

/*
 * Owner-draws a WinForms TabControl. DrawControl fills the background and draws the page frame. It
 * then draws each tab header through DrawTab under a clip, restores the clip, and paints over the
 * frame's inner edge in the selected page's back color. DrawTab builds a seven-point outline with
 * cut corners, fills it, and outlines it. It draws a selector bar on the selected tab, then places
 * an optional image and centered text inside the tab rectangle. All colors arrive as parameters.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	public class JadeTabControlRenderer : JadeRenderer
	{
		public void DrawControl(Graphics graphics, TabControl tabControl, bool useRoundEdges, Color borderColor, Color backColor, Color tabBackColor, Color selectorColor)
		{
			if (!tabControl.Visible)
			{
				return;
			}

			Pen pen = new Pen(borderColor);
			Rectangle clientRectangle = tabControl.ClientRectangle;

			// Background
			graphics.FillRectangle(new SolidBrush(backColor), clientRectangle);

			// AreaPage
			Rectangle rectangle = tabControl.DisplayRectangle;
			// Border3DSize.Width is used for both axes, so the frame grows evenly outward. For
			// example, a width of 2 turns a 100x80 rectangle into 104x84, moved by (-2,-2).
			rectangle.Inflate(SystemInformation.Border3DSize.Width, SystemInformation.Border3DSize.Width);
			graphics.DrawRectangle(pen, rectangle);

			// Rectangle clipping prep
			var clip = graphics.Clip;
			// The clip is as wide as the page area, so tab headers are cut at its left and right
			// edges.
			Rectangle clipRectangle = new Rectangle(rectangle.Left, clientRectangle.Top, rectangle.Width, clientRectangle.Height);
			graphics.SetClip(clipRectangle); // Keep Header from drawing inner AreaTab

			// Tabs
			for (int i = 0; i < tabControl.TabCount; i++)
			{
				// Tabs are drawn after the frame, so each header's fill and outline cover the
				// frame where they overlap.
				DrawTab(graphics, tabControl, tabControl.TabPages[i], i, borderColor, tabBackColor, selectorColor);
			}

			// Rectangle clipping cleanup
			graphics.Clip = clip;

			// When a tab is selected, the lines one pixel inside the frame are repainted in that
			// page's back color, so the frame shows only as its outermost line.
			if (tabControl.SelectedTab != null)
			{
				// BackColor Border
				rectangle.Offset(1, 1);
				// Offsetting by (1,1) and shrinking by 2 moves the rectangle one pixel inside the
				// previous one on every side.
				rectangle.Width -= 2; 
				rectangle.Height -= 2;
				Pen pen2 = new Pen(tabControl.SelectedTab.BackColor);
				graphics.DrawRectangle(pen2, rectangle);

				// BackColor Border (Fix right-side 0-width pen drawing bug)
				rectangle.Width -= 1;
				rectangle.Height -= 1;
				graphics.DrawRectangle(pen2, rectangle); 
			}
		}

		/// <summary>
		/// When grounding is given, it is filled first and the page back color is painted over the
		/// same polygon. The grounding shows only through a transparent page color.
		/// </summary>
		public void DrawTab(Graphics graphics, TabControl tabControl, TabPage tabPage, int index, Color borderColor, Color? grounding, Color selectorColor)
		{
			Brush foreBrush = new SolidBrush(tabPage.ForeColor);
			Pen selectedPen = new Pen(selectorColor);
			Brush backBrush = new SolidBrush(tabPage.BackColor);

			Rectangle rectangle = tabControl.GetTabRect(index);
			// The text layout starts as the full tab rectangle and loses its left part when an
			// image is drawn.
			RectangleF layoutRect = tabControl.GetTabRect(index);

			bool selected = (tabControl.SelectedIndex == index);
			Point[] points = new Point[7];
			// Top alignment cuts the two top corners. Every other alignment, including Left and
			// Right, uses the bottom-cut shape. The seventh point repeats the first to close the
			// outline.
			if (tabControl.Alignment == TabAlignment.Top)
			{
				points[0] = new Point(rectangle.Left, rectangle.Bottom);
				points[1] = new Point(rectangle.Left, rectangle.Top + 3);
				points[2] = new Point(rectangle.Left + 3, rectangle.Top);
				points[3] = new Point(rectangle.Right - 3, rectangle.Top);
				points[4] = new Point(rectangle.Right, rectangle.Top + 3);
				points[5] = new Point(rectangle.Right, rectangle.Bottom);
				points[6] = new Point(rectangle.Left, rectangle.Bottom);
			}
			else
			{
				points[0] = new Point(rectangle.Left, rectangle.Top);
				points[1] = new Point(rectangle.Right, rectangle.Top);
				points[2] = new Point(rectangle.Right, rectangle.Bottom - 3);
				points[3] = new Point(rectangle.Right - 3, rectangle.Bottom);
				points[4] = new Point(rectangle.Left + 3, rectangle.Bottom);
				points[5] = new Point(rectangle.Left, rectangle.Bottom - 3);
				points[6] = new Point(rectangle.Left, rectangle.Top);
			}
			if (grounding.HasValue)
			{
				graphics.FillPolygon(new SolidBrush(grounding.Value), points);
			}
			// FillPolygon covers the whole outline, so the grounding fill above is visible only
			// where backBrush lets it through.
			graphics.FillPolygon(backBrush, points); // Preferred fill and outline in FillPolygon and DrawPolygon respectively, but can accomplish everything in DrawPolygon
			graphics.DrawPolygon(new Pen(borderColor), points);
			if (selected)
			{
				// Selector
				switch (tabControl.Alignment)
				{
					case TabAlignment.Top:
						// Top draws a two-pixel bar on and below the tab's bottom edge, inset by
						// one pixel at each end. Left and Right alignments get no bar.
						graphics.DrawLine(selectedPen, rectangle.Left + 1, rectangle.Bottom, rectangle.Right - 1, rectangle.Bottom);
						graphics.DrawLine(selectedPen, rectangle.Left + 1, rectangle.Bottom + 1, rectangle.Right - 1, rectangle.Bottom + 1);
						break;
					case TabAlignment.Bottom:
						// Bottom draws a three-pixel bar from the top edge upward.
						graphics.DrawLine(selectedPen, rectangle.Left + 1, rectangle.Top, rectangle.Right - 1, rectangle.Top);
						graphics.DrawLine(selectedPen, rectangle.Left + 1, rectangle.Top - 1, rectangle.Right - 1, rectangle.Top - 1);
						graphics.DrawLine(selectedPen, rectangle.Left + 1, rectangle.Top - 2, rectangle.Right - 1, rectangle.Top - 2);
						break;
				}
			} // close if(selected)
			  // Find correct Image, if any
			Image image = null;
			// ImageIndex is checked first. ImageKey is used only when no image was found by index.
			if (tabPage.ImageIndex >= 0 && (tabControl.ImageList != null) && tabControl.ImageList.Images[tabPage.ImageIndex] != null)
			{
				image = tabControl.ImageList.Images[tabPage.ImageIndex];
			}
			else if (!string.IsNullOrEmpty(tabPage.ImageKey) && tabControl.ImageList != null && tabControl.ImageList.Images[tabPage.ImageKey] != null)
			{
				image = tabControl.ImageList.Images[tabPage.ImageKey];
			}

			// If Image is found
			if (image != null)
			{
				// Spacing
				const int horizontalMargin = 8;
				const int xyMargin = 2;

				// Create image rectangle
				Rectangle imageRectangle = new Rectangle(
					rectangle.X + horizontalMargin,
					rectangle.Y + 1,
					image.Width,
					image.Height);

				// Adjust text rectangle
				float addedWidth = horizontalMargin + image.Width + xyMargin;
				// This centers the image vertically below a one-pixel top offset. For example, a
				// tab 24 high and an image 16 high give Y = top + 1 + 4.
				imageRectangle.Y += (rectangle.Height - image.Height) / 2;
				// addedWidth = 8 + image width + 2. A 16-pixel image moves the text 26 pixels
				// right and narrows it by 26.
				layoutRect.X += addedWidth;
				layoutRect.Width -= addedWidth;

				// Draw image
				graphics.DrawImage(image, imageRectangle);
			}

			// Text
			StringFormat format = new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			};
			// The text is centered both ways in whatever layout area remains.
			graphics.DrawString(tabPage.Text, tabControl.Font, foreBrush, layoutRect, format);
		}
	}
}

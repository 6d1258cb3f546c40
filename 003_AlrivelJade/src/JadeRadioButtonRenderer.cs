/*
 * Paints the parts of a radio-button-like control with GDI+: an elliptical sign with an optional
 * inner dot, an image and text layer, a border, and a gradient background with an optional solid
 * base, in plain and button variants. Each method draws straight into the given Graphics within
 * rect and keeps no state between calls. Because each layer paints over what is already there, the
 * order of calls decides which layer ends up on top. Alignment, padding math, text flags, the
 * gradient angle and the color table all come from the JadeRenderer base.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Alrivel.Jade.Drawing;

namespace Alrivel.Jade
{
    public class JadeRadioButtonRenderer : JadeRenderer
    {
        #region CanDraw

        /// <summary>
        /// Gates only the gradient step of DrawBackground, using the inherited CanDrawColor on the
        /// radio-button background color of the color table.
        /// </summary>
        private bool CanDrawBackground
        {
            get
            {
                return CanDrawColor(ColorTable.RadioButtonBackground);
            }
        }

        #endregion

        #region Sign

        /// <summary>
        /// Places the outer circle inside rect with the inherited alignment helper, so the sign
        /// takes up only outerCircleSize rather than the whole rect.
        /// </summary>
        public void DrawSign(Graphics graphics, Rectangle rect, Color signColor, Color backStartColor, Color backEndColor, ContentAlignment align, bool isChecked, Size outerCircleSize, Size innerCircleSize, Padding padding, float signBorderWidth)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            Point point = CalculateItemAlignment(rect, outerCircleSize, align, padding);

            // The gradient is laid out over the whole rect, not over the circle, so the circle
            // shows only the part of the gradient that lies beneath it.
            LinearGradientBrush backBrush = new LinearGradientBrush(rect, backStartColor, backEndColor, GradientAngle);
            graphics.FillEllipse(backBrush, new Rectangle(point, outerCircleSize));

            // The outline is drawn after the fill so that a border of width signBorderWidth stays
            // visible on top of the gradient.
            Pen pen = new Pen(signColor, signBorderWidth);
            graphics.DrawEllipse(pen, new Rectangle(point, outerCircleSize));

            if (isChecked)
            {
                // These margins center the dot inside the outer circle using integer division.
                // With an outer width of 13 and an inner width of 6 the margin is 3, so the gaps
                // are 3 and 4 and an odd difference shifts the dot one pixel toward the top-left.
                int innerMarginX = (outerCircleSize.Width - innerCircleSize.Width) / 2;
                int innerMarginY = (outerCircleSize.Height - innerCircleSize.Height) / 2;
                Point innerLocation = new Point(point.X + innerMarginX, point.Y + innerMarginY);

                SolidBrush signBrush = new SolidBrush(signColor);
                graphics.FillEllipse(signBrush, new Rectangle(innerLocation, innerCircleSize));
            }
        }

        #endregion

        #region Text & Image

        /// <summary>
        /// Draws the image first and the text second, so the text lies over the image wherever
        /// their aligned areas overlap. Each layer has its own alignment and padding within rect.
        /// </summary>
        public void DrawTextImage(Graphics graphics, Rectangle rect, Font font, Color textColor, string text, bool autoSize, ContentAlignment textAlign, Padding textPadding, Image image, ContentAlignment imageAlign, Padding imagePadding)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            if (image != null)
            {
                Point point = CalculateImageAlignment(rect, image, imageAlign, imagePadding);

                // The image is drawn at its own width and height without scaling, at the point
                // chosen by the inherited image-alignment helper.
                graphics.DrawImage(image, point.X, point.Y, image.Width, image.Height);
            }

            if (!string.IsNullOrEmpty(text))
            {
                SolidBrush brush = new SolidBrush(textColor);

                Rectangle rectText = CalculateCorrectRect(rect, textPadding);
                TextFormatFlags format = CreateTextFormatFlags(autoSize, textAlign);
                // Uses TextRenderer with a transparent back color, so earlier layers show through
                // the text. The format flags come from autoSize and textAlign.
                TextRenderer.DrawText(graphics, text, font, rectText, textColor, Color.Transparent, format);
            }
        }

        public void DrawBorder(Graphics graphics, Rectangle rect, Color color, bool useRoundEdges)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            Pen pen = new Pen(color, 1);
            // A one-pixel pen outline covers Width plus one pixels, so shrinking by one keeps the
            // right and bottom edges inside rect. For example, a rect at 0,0 of size 20 by 10 is
            // outlined from x 0 to 19 and from y 0 to 9.
            Rectangle rectRenderer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (useRoundEdges)
            {
                // This border uses a fixed corner radius of 6, whereas the button variants use the
                // inherited RoundRadius.
                DrawRoundRect(graphics, pen, rectRenderer, 6);
            }
            else
            {
                graphics.DrawRectangle(pen, rectRenderer);
            }
        }

        public void DrawBackground(Graphics graphics, Rectangle rect, bool useRoundEdges, Color? grounding, Color start, Color end)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            SolidBrush background = null;
            // The solid grounding is painted before the CanDrawBackground check, so it still shows
            // when the gradient is skipped. A null grounding leaves whatever was already drawn
            // underneath.
            if (grounding != null)
            {
                background = new SolidBrush((Color)grounding);
                graphics.FillRectangle(background, rect);
            }

            if (!CanDrawBackground)
            {
                return;
            }

            LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, GradientAngle);
            if (useRoundEdges)
            {
                // Uses the same one-pixel-smaller rect as DrawBorder, so the rounded fill lines up
                // with a border drawn afterwards.
                Rectangle rectRenderer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                FillRoundRect(graphics, brush, rectRenderer, 6);
            }
            else
            {
                graphics.FillRectangle(brush, rect);
            }
        }

        public void DrawButtonBackground(Graphics graphics, Rectangle rect, bool useRoundEdges, Color? grounding, Color start, Color end)
        {
            // Unlike DrawBackground, this method has no visibility check and no CanDrawBackground
            // gate, so the grounding is filled even when rect is empty.
            if (grounding != null)
            {
                SolidBrush background = new SolidBrush((Color)grounding);
                graphics.FillRectangle(background, rect);
            }

            // Building a LinearGradientBrush from a rect with zero width or height throws, so such
            // a rect returns here once the grounding has been filled.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, GradientAngle);
            if (useRoundEdges)
            {
                Rectangle rectRenderer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                FillRoundRect(graphics, brush, rectRenderer, RoundRadius);
            }
            else
            {
                graphics.FillRectangle(brush, rect);
            }
            brush.Dispose();
        }

        /// <summary>
        /// Button version of DrawTextImage: textHidden suppresses the text while still drawing the
        /// image, and imageEnabled chooses between normal and grayscale drawing.
        /// </summary>
        public void DrawButtonTextImage(Graphics graphics, Rectangle rect, Font font, Color textColor, string text, bool textHidden, bool autoSize, ContentAlignment textAlign, Padding textPadding, Image image, ContentAlignment imageAlign, Padding imagePadding, bool imageEnabled)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            if (image != null)
            {
                Point point = CalculateImageAlignment(rect, image, imageAlign, imagePadding);
                Rectangle imageRect = new Rectangle(point.X, point.Y, image.Width, image.Height);

                if (imageEnabled)
                {
                    graphics.DrawImage(image, imageRect);
                }
                else
                {
                    // A disabled image goes through the DrawImage overload that takes a source
                    // rect in pixels and ImageAttributes. It applies
                    // ImageExtender.GrayscaleAttributes to the whole image in the same target
                    // rect.
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageExtender.GrayscaleAttributes);
                }
            }

            if (!textHidden && !string.IsNullOrEmpty(text))
            {
                SolidBrush brush = new SolidBrush(textColor);

                Rectangle rectText = CalculateCorrectRect(rect, textPadding);
                TextFormatFlags format = CreateTextFormatFlags(autoSize, textAlign);
                TextRenderer.DrawText(graphics, text, font, rectText, textColor, Color.Transparent, format);
            }
        }

        public void DrawButtonBorder(Graphics graphics, Rectangle rect, bool useRoundEdges, Color color)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            Pen pen = new Pen(color, 1);
            // Uses the same one-pixel inset as DrawBorder, but the corners take RoundRadius and
            // the pen is released once the outline is drawn.
            Rectangle rectRenderer = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (useRoundEdges)
            {
                DrawRoundRect(graphics, pen, rectRenderer, RoundRadius);
            }
            else
            {
                graphics.DrawRectangle(pen, rectRenderer);
            }
            pen.Dispose();
        }

        #endregion
    }
}

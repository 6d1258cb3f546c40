using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Alrivel.Jade.Drawing;

namespace Alrivel.Jade
{
    /// <summary>Draw component using button style and style class.</summary>
    public class JadeButtonRenderer : JadeRenderer
    {
        /// <summary>Ground the background and fill using solid or gradient color.</summary>
        /// <param name="graphics">The System.Drawing.Graphics used to paint.</param>
        /// <param name="rect">The rectangle in which to draw.</param>
        /// <param name="useRoundEdges">Draw using rounded corner.</param>
        /// <param name="grounding">The grounding color of the background.</param>
        /// <param name="start">The start color.</param>
        /// <param name="end">The end color.</param>
        public void DrawBackground(Graphics graphics, Rectangle rect,
            Boolean useRoundEdges, Nullable<Color> grounding, Color start, Color end)
        {
            // ground background
            if (grounding != null)
            {
                // The solid base is painted first, so it shows through where the rounded gradient
                // leaves corners uncovered or where the gradient colors are translucent.
                graphics.FillRectangle(new SolidBrush((Color)grounding), rect);
            }

            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            // fill gradient brush
            LinearGradientBrush gradientBrush =
                new LinearGradientBrush(rect, start, end, this.GradientAngle);

            // Rounded corners are drawn with this renderer's RoundRadius.
            if (useRoundEdges == true)
            {
                // The rounded fill uses the same shrunk size as the rounded border, so fill and
                // outline share one shape. The square branch fills the full rect.
                Rectangle newRect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                
                this.FillRoundRect(graphics, gradientBrush,
                    newRect, this.RoundRadius);
            }
            else
            {
                graphics.FillRectangle(gradientBrush, rect);
            }

            // Disposed only on the normal path; an exception while filling skips this call.
            gradientBrush.Dispose();
        }

        /// <summary>Paint text and image.</summary>
        /// <param name="graphics">The System.Drawing.Graphics used to paint.</param>
        /// <param name="rect">The rectangle in which to paint.</param>
        /// <param name="font">The System.Drawing.Font of the text.</param>
        /// <param name="textColor">The color of the text.</param>
        /// <param name="text">The string of the text displayed.</param>
        /// <param name="textHidden">Set to hide the text.</param>
        /// <param name="autoSize">Set to expand the text automatically.</param>
        /// <param name="textAlign">One of the System.Drawing.ContentAlignment values.</param>
        /// <param name="textPadding">The System.Windows.Forms.Padding.</param>
        /// <param name="image">The System.Drawing.Image displayed.</param>
        /// <param name="imageAlign">One of the System.Drawing.ContentAlignment values.</param>
        /// <param name="imagePadding">The System.Windows.Forms.Padding.</param>
        /// <param name="imageEnabled">Set to gray scale image.</param>
        public void DrawTextImage(Graphics graphics, Rectangle rect,
            Font font, Color textColor, String text, Boolean textHidden,
            Boolean autoSize, ContentAlignment textAlign, Padding textPadding,
            Image image, ContentAlignment imageAlign, Padding imagePadding,
            Boolean imageEnabled)
        {
            // Nothing is painted when the size counts as invisible, which also skips the image and
            // text layout below.
            if (JadeRenderer.IsInvisible(rect.Size) == true)
            {
                return;
            }

            // draw image    
            if (image != null)
            {
                // The image is drawn at its own pixel size from the aligned position and is not
                // scaled to fit rect.
                Point imagePosition = JadeRenderer.CalculateImageAlignment(
                    rect, image, imageAlign, imagePadding);

                Rectangle newRect = new Rectangle(
                    imagePosition.X, imagePosition.Y, image.Width, image.Height);

                // When disabled, the grayscale attributes are applied over the full source bounds,
                // so the whole image is grayed.
                if (imageEnabled == true)
                {
                    graphics.DrawImage(image, newRect);
                }
                else
                {
                    // convert image to gray scale
                    graphics.DrawImage(image, newRect,
                        0, 0, image.Width, image.Height,
                        GraphicsUnit.Pixel, ImageExtender.GrayscaleAttributes);
                }
            }

            // draw text
            if ((textHidden != true) && (String.IsNullOrEmpty(text) != true))
            {
                // get correct rect
                Rectangle newRect = JadeRenderer.CalculateCorrectRect(rect, textPadding);

                // autoSize and textAlign together decide the TextFormatFlags, so alignment and
                // wrapping come only from here.
                TextFormatFlags flags = JadeRenderer.CreateTextFormatFlags(
                    autoSize, textAlign);

                // draw the text
                TextRenderer.DrawText(graphics, text, font,
                    newRect, textColor, Color.Transparent, flags);
            }
        }

        /// <summary>Draw boarder.</summary>
        /// <param name="graphics">The System.Drawing.Graphics used to paint.</param>
        /// <param name="rect">The rectangle in which to draw.</param>
        /// <param name="useRoundEdges">Draw using rounded corner.</param>
        /// <param name="color">The border color.</param>
        public void DrawBorder(Graphics graphics, Rectangle rect,
            Boolean useRoundEdges, Color color)
        {
            // A control whose size counts as invisible gets no border.
            if (JadeRenderer.IsInvisible(rect.Size) == true)
            {
                return;
            }

            // create border pen
            Pen borderPen = new Pen(color);
            // Pen outlines extend one pixel right and below the given rectangle, so shrinking
            // width and height by one keeps the border inside rect. A 100x30 control draws a 99x29
            // rectangle whose edges land on pixels 0..99 and 0..29.
            Rectangle newRect = new Rectangle(
                rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (useRoundEdges == true)
            {
                // The rounded border uses the same shrunk rectangle and radius as the rounded
                // background fill, keeping the outline on the fill's edge.
                this.DrawRoundRect(
                    graphics, borderPen, newRect, this.RoundRadius);
            }
            else
            {
                graphics.DrawRectangle(borderPen, newRect);
            }

            // Released only if drawing returns normally.
            borderPen.Dispose();
        }
    } // class JadeButtonRenderer
} // namespace Alrivel.Jade

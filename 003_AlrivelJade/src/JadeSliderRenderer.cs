/*
 * Paints the parts of a slider onto a caller's Graphics: a solid background with an optional
 * underlay colour, a one-pixel border, a gradient fill and centred text. The drawing methods share
 * no state and use helpers inherited from JadeRenderer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    public class JadeSliderRenderer : JadeRenderer
    {
        public void DrawBackground(Graphics graphics, Rectangle rect, Color? grounding, Color color)
        {
            if (IsInvisible(rect.Size))
                return;

            // The grounding colour is filled first, so a translucent main colour blends over it
            // rather than over whatever was drawn before.
            if (grounding != null)
            {
                var brush1 = new SolidBrush(grounding.Value);
                graphics.FillRectangle(brush1, rect);
            }

            var brush2 = new SolidBrush(color);
            graphics.FillRectangle(brush2, rect);
        }

        public void DrawBorder(Graphics graphics, Rectangle rect, Color color)
        {
            if (IsInvisible(rect.Size))
                return;

            var pen = new Pen(color, 1f);
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps a 10x10
            // rect's border within pixels 0 to 9.
            var newRect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            graphics.DrawRectangle(pen, newRect);
        }

        public void DrawSilder(Graphics graphics, RectangleF rect, Color start, Color end)
        {
            if (IsInvisible(rect.Size))
                return;

            var brush = new LinearGradientBrush(rect, start, end, GradientAngle);
            graphics.FillRectangle(brush, rect);
        }

        public void DrawText(Graphics graphics, RectangleF rect, Font font, Color textColor, String text, bool autoSize)
        {
            var textBrush = new SolidBrush(textColor);
            var correctRect = CalculateCorrectRect(rect, Padding.Empty);
            var flags = CreateTextFormatFlags(autoSize, ContentAlignment.MiddleCenter);
            // The float rect is rounded to whole pixels because TextRenderer takes an integer
            // Rectangle.
            TextRenderer.DrawText(graphics, text, font, Rectangle.Round(correctRect), textColor, Color.Transparent, flags);
        }
    }

    public class JadeTrackBar : TrackBar
    {
    }
}

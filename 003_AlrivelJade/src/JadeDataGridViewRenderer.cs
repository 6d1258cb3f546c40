using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alrivel.Jade
{
    /// <summary>
    /// JadeDataGridView Renderer.
    /// </summary>
    public class JadeDataGridViewRenderer : JadeRenderer
    {
        #region DrawBackground

        /// <summary>
        /// Draws the specified graphics background.
        /// </summary>
        /// <param name="graphics">Target Graphics.</param>
        /// <param name="rect">Target rectangle.</param>
        /// <param name="useRoundEdges">When true, the control is rendered with round edge.</param>
        /// <param name="grounding">Color for Filling.</param>
        /// <param name="start">Gradient color for start.</param>
        /// <param name="end">Gradient color for end.</param>
        public void DrawBackground(Graphics graphics, Rectangle rect, bool useRoundEdges, Color? grounding, Color start, Color end)
        {
            // This must stay before the brush is created. A LinearGradientBrush over a rectangle
            // with zero width or height throws.
            if (IsInvisible(rect.Size)) return;

            // A null grounding skips the base fill. Otherwise a translucent gradient shows this
            // colour through it.
            if (grounding != null)
            {
                graphics.FillRectangle(new SolidBrush(grounding.Value), rect);
            }

            // GradientAngle is in degrees, measured clockwise from the x-axis.
            var backBrush = new LinearGradientBrush(rect, start, end, this.GradientAngle);
            graphics.FillRectangle(backBrush, rect);
        }

        /// <summary>
        /// Draws the specified graphics border.
        /// </summary>
        /// <param name="graphics">Target Graphics.</param>
        /// <param name="rect">Target rectangle.</param>
        /// <param name="color">Color for border.</param>
        /// <param name="useRoundEdges">When true, the control is rendered with round edge.</param>
        public void DrawBorder(Graphics graphics, Rectangle rect, Color color, bool useRoundEdges)
        {
            if (IsInvisible(rect.Size)) return;

            var borderColorPen = new Pen(color, 1f);
            // A 1-pixel pen draws the right and bottom edges at X+Width and Y+Height. Shrinking by
            // one keeps them inside: a 100x50 rect gets its edges at x 0 and 99, y 0 and 49.
            var borderColorRect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (useRoundEdges == true)
            {
                DrawRoundRect(graphics, borderColorPen, borderColorRect, this.RoundRadius);
            }
            else
            {
                graphics.DrawRectangle(borderColorPen, borderColorRect);
            }
        }

        #endregion
    }
}

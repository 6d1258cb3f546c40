/*
 * Paints a panel's gradient background and a one-pixel border, each as a plain rectangle or with
 * corners of the inherited RoundRadius. Both methods return without drawing when IsInvisible
 * reports the size. Rounded shapes use a rectangle shrunk by one pixel in width and height, so the
 * fill and the outline follow the same outline.
 */
namespace Alrivel.Jade
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// 面板绘制器
    /// </summary>
    public class JadePanelRenderer : JadeRenderer
    {
        #region Methods

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics">图形设备</param>
        /// <param name="rect">矩形</param>
        /// <param name="useRoundEdges">是否启用圆角</param>
        /// <param name="grounding">衬底颜色</param>
        /// <param name="start">渐变起点颜色</param>
        /// <param name="end">渐变终点颜色</param>
        public void DrawBackground(Graphics graphics, Rectangle rect, bool useRoundEdges, Color? grounding, Color start, Color end)
        {
            if (IsInvisible(rect.Size)) return;

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, GradientAngle))
            {
                if (useRoundEdges)
                {
                    // Shrunk the same way as the border rectangle so the rounded fill lines up
                    // with the rounded outline. The square case fills the full rect instead.
                    Rectangle rect2 = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    FillRoundRect(graphics, brush, rect2, RoundRadius);
                }
                else
                {
                    graphics.FillRectangle(brush, rect);
                }
            }
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="graphics">图形设备</param>
        /// <param name="rect">矩形</param>
        /// <param name="color">颜色</param>
        /// <param name="useRoundEdges">是否启用圆角</param>
        public void DrawBorder(Graphics graphics, Rectangle rect, Color color, bool useRoundEdges)
        {
            if (IsInvisible(rect.Size)) return;

            using (Pen pen = new Pen(color, 1))
            {
                // GDI+ draws a rectangle outline one pixel wider and taller than its size.
                // Shrinking a 100x40 rect at the origin to 99x39 keeps the border on pixels 0 to
                // 99 across and 0 to 39 down, inside rect.
                Rectangle rect2 = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

                if (useRoundEdges)
                {
                    DrawRoundRect(graphics, pen, rect2, RoundRadius);
                }
                else
                {
                    graphics.DrawRectangle(pen, rect2);
                }
            }
        }

        #endregion
    }
}

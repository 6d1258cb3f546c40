/*
 * Fills a form's background in two layers: an optional solid grounding color first, then a linear
 * gradient from start to end at the inherited GradientAngle. Both layers cover the whole rect, and
 * nothing is drawn when IsInvisible reports the size.
 */
namespace Alrivel.Jade
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// 窗口绘制器
    /// </summary>
    public class JadeFormRenderer : JadeRenderer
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

            // A null grounding skips the solid fill. When a grounding is given it is painted
            // first, so a translucent gradient lets it show through.
            if (grounding != null)
            {
                using (SolidBrush groundingBrush = new SolidBrush(grounding.Value))
                {
                    graphics.FillRectangle(groundingBrush, rect);
                }
            }

            LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, GradientAngle);
            graphics.FillRectangle(brush, rect);
            brush.Dispose();
        }

        #endregion
    }
}

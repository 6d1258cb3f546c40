/*
 * Draws one dot of the waiting-circle animation as a 10-by-10 ellipse at the dot's location: a
 * base fill, then an overlay in the activation color, full strength for the active dot and at the
 * dot's own alpha otherwise, then an optional border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// 当前控制正在开展的动画效果.
    /// </summary>
    public class JadeWaitingCircleRenderer : JadeRenderer
    {
        /// <summary>
        /// 绘制圆点.
        /// </summary>
        /// <param name="graphics">GDI+ 图形.</param>
        /// <param name="bullet">当前圆点的属性.</param>
        /// <param name="defaultColor">默认的颜色.</param>
        /// <param name="activationColor">激活的颜色.</param>
        /// <param name="borderColor">边框颜色.</param>
        /// <param name="borderWidth">边框宽度.</param>
        public void DrawBullet(Graphics graphics, JadeWaitingCircle.Bullet bullet, Color defaultColor, Color activationColor, Color borderColor, float borderWidth)
        {
            var ellipseArea = new Rectangle(bullet.Location, new Size(10, 10));
            // The default color is laid down first so the translucent overlay below blends over
            // it.
            graphics.FillEllipse(new SolidBrush(defaultColor), ellipseArea);
            if (bullet.Active) {
                graphics.FillEllipse(new SolidBrush(activationColor), ellipseArea);
            } else {
                // For example, Alpha 128 gives a half-strength activation tint over the default
                // color; Color.FromArgb throws ArgumentException when Alpha is outside 0 to 255.
                graphics.FillEllipse(new SolidBrush(Color.FromArgb(bullet.Alpha, activationColor)), ellipseArea);
            }
            // The border is skipped when its color is transparent or its width is zero or
            // negative.
            if (borderColor != Color.Transparent && borderWidth > 0) {
                graphics.DrawEllipse(new Pen(borderColor, borderWidth), ellipseArea);
            }
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// Paints a custom check box. Background, border, text and image are drawn as for a radio
    /// button; the sign is a square with a tick when checked and a smaller filled square when
    /// indeterminate.
    /// </summary>
    public class JadeCheckBoxRenderer : JadeRadioButtonRenderer
    {
        public void DrawSign(Graphics graphics, Rectangle rect, Color signColor, Color backStartColor, Color backEndColor, ContentAlignment align, CheckState checkState, Size checkSize, Padding padding, float signBorderWidth)
        {
            if (IsInvisible(rect.Size) || IsInvisible(checkSize))
            {
                return;
            }

            Point point = CalculateItemAlignment(rect, checkSize, align, padding);
            Rectangle box = new Rectangle(point, checkSize);

            using (LinearGradientBrush backBrush = new LinearGradientBrush(rect, backStartColor, backEndColor, GradientAngle))
            {
                graphics.FillRectangle(backBrush, box);
            }
            using (Pen pen = new Pen(signColor, signBorderWidth))
            {
                graphics.DrawRectangle(pen, box);

                if (checkState == CheckState.Checked)
                {
                    // The tick runs from the left middle down to the lower third and up to the
                    // top right, inside a quarter margin of the box.
                    float w = box.Width;
                    float h = box.Height;
                    PointF[] tick =
                    {
                        new PointF(box.X + w * 0.22F, box.Y + h * 0.50F),
                        new PointF(box.X + w * 0.42F, box.Y + h * 0.72F),
                        new PointF(box.X + w * 0.78F, box.Y + h * 0.25F),
                    };
                    graphics.DrawLines(pen, tick);
                }
                else if (checkState == CheckState.Indeterminate)
                {
                    Rectangle inner = box;
                    inner.Inflate(-box.Width / 4, -box.Height / 4);
                    using (SolidBrush signBrush = new SolidBrush(signColor))
                    {
                        graphics.FillRectangle(signBrush, inner);
                    }
                }
            }
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// 分组框绘制器. Paints the body and border as a panel does, plus the header band with its
    /// image and text, and the expander box with a minus (expanded) or plus (collapsed) sign.
    /// </summary>
    public class JadeGroupBoxRenderer : JadePanelRenderer
    {
        public void DrawHeader(Graphics graphics, Rectangle rect, bool useRoundEdges, Color start, Color end)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, start, end, GradientAngle))
            {
                if (useRoundEdges)
                {
                    // Rounded at the top only: the lower corners are covered by the band's lower
                    // half, which joins the body.
                    Rectangle rect2 = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    FillRoundRect(graphics, brush, rect2, RoundRadius);
                    graphics.FillRectangle(brush, rect.X, rect.Y + rect.Height / 2, rect.Width - 1, rect.Height - rect.Height / 2);
                }
                else
                {
                    graphics.FillRectangle(brush, rect);
                }
            }
        }

        public void DrawTextImage(Graphics graphics, Rectangle rect, Font font, Color textColor, string text, ContentAlignment textAlign, Padding textPadding, Image image, ContentAlignment imageAlign, Padding imagePadding, bool imageEnabled)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            if (image != null)
            {
                Point point = CalculateImageAlignment(rect, image, imageAlign, imagePadding);
                Rectangle imageRect = new Rectangle(point, image.Size);
                if (imageEnabled)
                {
                    graphics.DrawImage(image, imageRect);
                }
                else
                {
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, Drawing.ImageExtender.GrayscaleAttributes);
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                Rectangle rectText = CalculateCorrectRect(rect, textPadding);
                TextRenderer.DrawText(graphics, text, font, rectText, textColor, Color.Transparent,
                    CreateTextFormatFlags(true, textAlign) | TextFormatFlags.EndEllipsis);
            }
        }

        public void DrawExpander(Graphics graphics, Rectangle rect, bool isExpanded, Color signColor, Color borderColor, Color backColor)
        {
            if (IsInvisible(rect.Size))
            {
                return;
            }

            using (SolidBrush back = new SolidBrush(backColor))
            {
                graphics.FillRectangle(back, rect);
            }
            using (Pen border = new Pen(borderColor))
            {
                graphics.DrawRectangle(border, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            using (Pen sign = new Pen(signColor))
            {
                int middleX = rect.X + (rect.Width - 1) / 2;
                int middleY = rect.Y + (rect.Height - 1) / 2;
                graphics.DrawLine(sign, rect.X + 2, middleY, rect.Right - 3, middleY);
                if (!isExpanded)
                {
                    graphics.DrawLine(sign, middleX, rect.Y + 2, middleX, rect.Bottom - 3);
                }
            }
        }
    }
}

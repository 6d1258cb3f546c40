using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// Tool strip renderer painting a status strip with the colour table's StatusStrip slots:
    /// the background gradient and the item text colour, disabled items in the disabled colours.
    /// </summary>
    public class JadeToolStripRenderer : ToolStripRenderer
    {
        public JadeToolStripRenderer()
        {
            ColorTable = JadeColorStyle.SystemWideStyle;
        }

        public JadeColorStyle ColorTable { get; set; }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Rectangle rect = new Rectangle(Point.Empty, e.ToolStrip.Size);
            if (JadeRenderer.IsInvisible(rect.Size))
            {
                return;
            }

            GradientColor color = ColorTable.StatusStripBackground;
            bool enabled = e.ToolStrip.Enabled;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect,
                enabled ? color.NormalStart : color.DisabledStart,
                enabled ? color.NormalEnd : color.DisabledEnd, JadeRenderer.DefaultGradientAngle))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            SingleColor color = ColorTable.StatusStripText;
            e.TextColor = e.Item.Enabled ? color.Normal : color.Disabled;
            base.OnRenderItemText(e);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// What the Jade containers (form, panel, user control, group box, split container) share.
    /// </summary>
    internal static class JadeContainerHelper
    {
        /// <summary>
        /// Gives a container the normal start colour of its style as BackColor, so plain children,
        /// which take their parent's BackColor, blend into the painted gradient.
        /// </summary>
        public static void ApplyBackColor(Control control, GradientColor style)
        {
            if (style != null && style.NormalStart != Color.Empty)
            {
                control.BackColor = style.NormalStart;
            }
        }

        /// <summary>
        /// The Disabled render state follows the control's Enabled; children repaint too, since
        /// their grounding colour comes from this state.
        /// </summary>
        public static void SetDisabled(Control control, JadeRenderer renderer)
        {
            if (renderer == null)
            {
                return;
            }
            if (control.Enabled)
            {
                renderer.RemoveRenderState(JadeRenderState.Disabled);
            }
            else
            {
                renderer.AddRenderState(JadeRenderState.Disabled);
            }
            control.Invalidate(true);
        }

        /// <summary>
        /// Paints a panel-like background: the grounding colour, the state's gradient and, unless
        /// the border style is None, a border in the state's colour.
        /// </summary>
        public static void PaintBackground(Control control, JadePanelRenderer renderer, Graphics graphics, Rectangle bounds, GradientColor backStyle, SingleColor borderStyle, BorderStyle border, bool useRoundEdges)
        {
            if (JadeRenderer.IsInvisible(bounds.Size))
            {
                return;
            }

            // The panel renderer leaves the corners of a rounded fill unpainted, so the grounding
            // colour goes under it first.
            using (SolidBrush grounding = new SolidBrush(JadeRenderer.EvaluateGroundingColor(control.BackColor, control.Parent)))
            {
                graphics.FillRectangle(grounding, bounds);
            }
            renderer.DrawBackground(graphics, bounds, useRoundEdges, null,
                renderer.EvaluateColorByRenderState(backStyle, true),
                renderer.EvaluateColorByRenderState(backStyle, false));

            if (border != BorderStyle.None && borderStyle != null)
            {
                renderer.DrawBorder(graphics, bounds, renderer.EvaluateColorByRenderState(borderStyle), useRoundEdges);
            }
        }
    }
}

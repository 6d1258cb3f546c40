using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// Keeps a renderer's state flags in step with its control, as JadeRadioButton does in its
    /// overrides: EnabledChanged sets Disabled; with pointer states also MouseEnter/Leave set
    /// Hovered, MouseDown/Up Pushed and GotFocus/LostFocus Selected. Flags change only while the
    /// renderer is enabled and the control not 0x0, and each change repaints. A change of the
    /// parent's Enabled repaints too.
    /// </summary>
    internal static class JadeRenderStates
    {
        public static void Track(Control control, Func<JadeRenderer> renderer, bool pointerStates)
        {
            Action<JadeRenderState, bool> set = (state, on) =>
            {
                JadeRenderer current = renderer();
                if (current == null || !current.Enabled || control.Size == Size.Empty)
                {
                    return;
                }
                if (on)
                {
                    current.AddRenderState(state);
                }
                else
                {
                    current.RemoveRenderState(state);
                }
                control.Invalidate();
            };

            control.EnabledChanged += (s, e) => set(JadeRenderState.Disabled, !control.Enabled);
            if (pointerStates)
            {
                control.MouseEnter += (s, e) => set(JadeRenderState.Hovered, true);
                control.MouseLeave += (s, e) => set(JadeRenderState.Hovered, false);
                control.MouseDown += (s, e) => set(JadeRenderState.Pushed, true);
                control.MouseUp += (s, e) => set(JadeRenderState.Pushed, false);
                control.GotFocus += (s, e) => set(JadeRenderState.Selected, true);
                control.LostFocus += (s, e) => set(JadeRenderState.Selected, false);
            }

            // Only one parent is subscribed at a time, so the old parent keeps no reference.
            Control parent = null;
            EventHandler repaint = (s, e) => control.Invalidate();
            control.ParentChanged += (s, e) =>
            {
                if (parent != null)
                {
                    parent.EnabledChanged -= repaint;
                }
                parent = control.Parent;
                if (parent != null)
                {
                    parent.EnabledChanged += repaint;
                }
            };
        }
    }
}

/*
 * Panel that paints itself wholly in WM_PAINT with double buffering, to cut flicker when custom
 * painting.
 */
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Container {
    public class CanvasPanelPanel : Panel {
        public CanvasPanelPanel() {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
        }
    }
}

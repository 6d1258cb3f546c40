using System;

namespace Alrivel.Jade
{
    /// <summary>
    /// The states a renderer paints. They are bit flags, so a control can be hovered and checked
    /// at once; Normal is the empty set.
    /// </summary>
    [Flags]
    public enum JadeRenderState
    {
        Normal = 0,
        Hovered = 1,
        Pushed = 2,
        Selected = 4,
        Checked = 8,
        Disabled = 16,
    }
}

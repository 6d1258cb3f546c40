/*
 * Declares a date-time picker renderer that adds nothing to what it inherits.
 */
using System.Drawing.Drawing2D;
using Alrivel.Jade.Drawing;

namespace Alrivel.Jade
{
    public class JadeDateTimePickerRenderer : JadeRenderer
    {
    }
}

/*
 * An abstract base for renderers that keeps a flag-style render state together with a color table,
 * corner radius, gradient angle and enabled switch, and supplies shared painting helpers.
 * AddRenderState and RemoveRenderState change the state bits, and the EvaluateColorByRenderState
 * overloads read them to pick one color out of a per-state set. The static helpers compute padded
 * rectangles, alignment anchor points and TextFormatFlags from a ContentAlignment. The drawing
 * helpers build rounded-rectangle paths and rotated text. Each Reset/ShouldSerialize pair lets the
 * WinForms designer restore a default and persist a value only when it differs from that default.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace Alrivel.Jade
{
    [DebuggerDisplay("Enabled = {Enabled} | GradientAngle = {GradientAngle} | RoundRadius = {RoundRadius}")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class JadeRenderer : IJadeRenderer
    {
        #region Constants
        /// <summary>
        /// Unlike the constants below, this is a writable static. A new value applies to renderers
        /// constructed afterwards and to every later ResetEnabled and ShouldSerializeEnabled call.
        /// </summary>
        public static bool DefaultEnabled = true;
        #endregion

        #region Fields

        protected internal const float DefaultGradientAngle = 90;
        protected internal const int DefaultRoundRadius = 10;
        /// <summary>
        /// Each mask ORs together the three ContentAlignment values of one row or column. The
        /// IsAny* helpers use them to test an alignment for a side with a single AND.
        /// </summary>
        private static readonly ContentAlignment anyBottom = ContentAlignment.BottomCenter | ContentAlignment.BottomLeft | ContentAlignment.BottomRight;
        private static readonly ContentAlignment anyTop = ContentAlignment.TopCenter | ContentAlignment.TopLeft | ContentAlignment.TopRight;
        /// <summary>
        /// Center here means the horizontal center column (top, middle and bottom center), while
        /// anyMiddle below is the vertical middle row.
        /// </summary>
        private static readonly ContentAlignment anyCenter = ContentAlignment.BottomCenter | ContentAlignment.MiddleCenter | ContentAlignment.TopCenter;
        private static readonly ContentAlignment anyMiddle = ContentAlignment.MiddleCenter | ContentAlignment.MiddleLeft | ContentAlignment.MiddleRight;
        private static readonly ContentAlignment anyRight = ContentAlignment.BottomRight | ContentAlignment.MiddleRight | ContentAlignment.TopRight;
        private static readonly ContentAlignment anyLeft = ContentAlignment.BottomLeft | ContentAlignment.MiddleLeft | ContentAlignment.TopLeft;

        /// <summary>
        /// Holds JadeRenderState values combined as bit flags, so several states such as hovered
        /// and pushed can be set at once.
        /// </summary>
        private JadeRenderState _renderState;

        #endregion

        #region Constructor
        public JadeRenderer()
        {
            RenderState = JadeRenderState.Normal;
            GradientAngle = DefaultGradientAngle;
            RoundRadius = DefaultRoundRadius;
            Enabled = DefaultEnabled;

            // Every new renderer starts with the color style exposed as
            // JadeColorStyle.SystemWideStyle.
            ColorTable = JadeColorStyle.SystemWideStyle;
        }
        #endregion

        #region Properties
        /// <summary>
        /// get the render state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual JadeRenderState RenderState
        {
            get { return _renderState; }
            set { _renderState = value; }
        }

        /// <summary>
        /// get the color style.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual JadeColorStyle ColorTable { get; set; }

        /// <summary>
        /// get or set the round radius.
        /// </summary>
        public int RoundRadius { get; set; }

        /// <summary>
        /// reset round radius.
        /// </summary>
        public void ResetRoundRadius()
        {
            RoundRadius = DefaultRoundRadius;
        }

        /// <summary>
        /// checks round radius whether to serialize
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeRoundRadius()
        {
            // Returns true only when the radius differs from 10, so the designer writes the
            // property only for non-default values.
            return !(RoundRadius == DefaultRoundRadius);
        }

        /// <summary>
        /// get or set the angle of gradient color.
        /// </summary>
        public float GradientAngle { get; set; }

        /// <summary>
        /// reset GradientAngle.
        /// </summary>
        public void ResetGradientAngle()
        {
            GradientAngle = DefaultGradientAngle;
        }

        /// <summary>
        /// checks GradientAngle whether to serialize
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeGradientAngle()
        {
            // Exact float equality is used: any angle other than 90 is serialized.
            return !(GradientAngle == DefaultGradientAngle);
        }

        // renderer is enabled.
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// reset Enabled.
        /// </summary>
        public void ResetEnabled()
        {
            Enabled = DefaultEnabled;
        }

        /// <summary>
        /// checks Enabled whether to serialize
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeEnabled()
        {
            return !(Enabled == DefaultEnabled);
        }
        #endregion

        #region Helper Methods
        public static bool IsInvisible(Size size)
        {
            // Only a zero dimension counts, so a size with a negative width or height is not
            // reported as invisible.
            return size.Width == 0 || size.Height == 0;
        }

        public static bool IsInvisible(SizeF size)
        {
            return size.Width == 0 || size.Height == 0;
        }

        /// <summary>
        /// The parent's style is tried in a fixed order: a gradient back style first (its start
        /// color), then a single back style, then the parent's plain BackColor. Each step is
        /// skipped when its color is Color.Transparent. When the parent also acts as a renderer
        /// container, its renderer resolves the color for its current render state and that color
        /// is returned without a transparency check. A null parent, or a parent with nothing
        /// drawable, yields backColor.
        /// </summary>
        public static Color EvaluateGroundingColor(Color backColor, Control parent)
        {
            if (parent != null)
            {
                IJadeRendererContainer container = parent as IJadeRendererContainer;
                if (parent is IJadeBackGradientColorStyle)
                {
                    IJadeBackGradientColorStyle control = (IJadeBackGradientColorStyle)parent;
                    if (container != null)
                        return container.Renderer.EvaluateColorByRenderState(control.BackColorStyle, true);
                    else if (CanDrawColor(control.BackColorStyle.NormalStart))
                        return control.BackColorStyle.NormalStart;
                }

                if (parent is IJadeSingleBackColorStyle)
                {
                    IJadeSingleBackColorStyle control = (IJadeSingleBackColorStyle)parent;
                    if (container != null)
                        return container.Renderer.EvaluateColorByRenderState(control.BackColorStyle);
                    else if (CanDrawColor(control.BackColorStyle.Normal))
                        return control.BackColorStyle.Normal;
                }

                if (CanDrawColor(parent.BackColor))
                    return parent.BackColor;
            }

            return backColor;
        }

        public void AddRenderState(JadeRenderState state)
        {
            // ORs the bits in, so adding a state already present changes nothing.
            _renderState |= state;
        }

        public void RemoveRenderState(JadeRenderState state)
        {
            // Clears only the given bits. For example, Hovered|Pushed with Pushed removed leaves
            // Hovered.
            _renderState &= ~state;
        }

        public bool HasRenderState(JadeRenderState state)
        {
            // True only when every bit of state is set, so a combined argument requires all of its
            // flags.
            return ((_renderState & state) == state);
        }

        /// <summary>
        /// When several states are set, the first match in this order wins: disabled, pushed,
        /// hovered, selected, checked. For example, Hovered|Pushed yields pushed, and Disabled
        /// outranks everything. The normal color is returned only when none of these five flags is
        /// set.
        /// </summary>
        public Color EvaluateColorByRenderState(Color normal, Color hovered, Color selected, Color @checked, Color pushed, Color disabled)
        {
            if (HasRenderState(JadeRenderState.Disabled))
                return disabled;
            else if (HasRenderState(JadeRenderState.Pushed))
                return pushed;
            else if (HasRenderState(JadeRenderState.Hovered))
                return hovered;
            else if (HasRenderState(JadeRenderState.Selected))
                return selected;
            else if (HasRenderState(JadeRenderState.Checked))
                return @checked;
            return normal;
        }

        public Color EvaluateColorByRenderState(GradientColor color, bool start)
        {
            // start selects the gradient's start colors and false selects its end colors, with the
            // same state priority applied to whichever set is chosen.
            if (start)
                return EvaluateColorByRenderState(color.NormalStart, color.HoveredStart, color.SelectedStart, color.CheckedStart, color.PushedStart, color.DisabledStart);
            return EvaluateColorByRenderState(color.NormalEnd, color.HoveredEnd, color.SelectedEnd, color.CheckedEnd, color.PushedEnd, color.DisabledEnd);
        }

        public Color EvaluateColorByRenderState(SingleColor color)
        {
            return EvaluateColorByRenderState(color.Normal, color.Hovered, color.Selected, color.Checked, color.Pushed, color.Disabled);
        }

        public static Rectangle CalculateCorrectRect(Rectangle rect, Padding padding)
        {
            // Shrinks the rectangle by every side of the padding. For example, (0,0,100,50) with a
            // padding of 5 on each side gives (5,5,90,40). Padding larger than the size produces a
            // negative width or height.
            return new Rectangle(rect.X + padding.Left, rect.Y + padding.Top, rect.Width - padding.Left - padding.Right, rect.Height - padding.Top - padding.Bottom);
        }

        public static RectangleF CalculateCorrectRect(RectangleF rect, Padding padding)
        {
            return new RectangleF(rect.X + padding.Left, rect.Y + padding.Top, rect.Width - padding.Left - padding.Right, rect.Height - padding.Top - padding.Bottom);
        }

        /// <summary>
        /// Only the padding on the sides the alignment touches is removed. For example, TopLeft
        /// with a padding of 5 turns (0,0,100,50) into (5,5,95,45). MiddleCenter touches no side
        /// and returns the rectangle unchanged.
        /// </summary>
        public static Rectangle CalculateCorrectRect(Rectangle rect, Padding padding, ContentAlignment align)
        {
            int bottom = 0;
            int top = 0;
            int left = 0;
            int right = 0;
            if (IsAnyBottomAlign(align))
                bottom = padding.Bottom;
            if (IsAnyTopAlign(align))
                top = padding.Top;
            if (IsAnyLeftAlign(align))
                left = padding.Left;
            if (IsAnyRightAlign(align))
                right = padding.Right;
            return new Rectangle(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
        }

        /// <summary>
        /// Returns the anchor point for the alignment: an edge or the midpoint of the rectangle,
        /// offset inward by padding. Center and middle anchors add padding.Left and padding.Top.
        /// For example, rect (10,20,100,40) with MiddleCenter and no padding gives (60,40). A value
        /// that matches none of the nine single alignments yields Point.Empty.
        /// </summary>
        protected static Point CalculateAlignment(Rectangle rect, ContentAlignment align, Padding padding)
        {
            int center = rect.Width / 2;
            int middle = rect.Height / 2;
            if (align == ContentAlignment.BottomCenter)
                return new Point(rect.Left + center + padding.Left, rect.Bottom - padding.Bottom);
            else if (align == ContentAlignment.BottomLeft)
                return new Point(rect.Left + padding.Left, rect.Bottom - padding.Bottom);
            else if (align == ContentAlignment.BottomRight)
                return new Point(rect.Right - padding.Right, rect.Bottom - padding.Bottom);
            else if (align == ContentAlignment.MiddleCenter)
                return new Point(rect.Left + center + padding.Left, rect.Top + middle + padding.Top);
            else if (align == ContentAlignment.MiddleLeft)
                return new Point(rect.Left + padding.Left, rect.Top + middle + padding.Top);
            else if (align == ContentAlignment.MiddleRight)
                return new Point(rect.Right - padding.Right, rect.Top + middle + padding.Top);
            else if (align == ContentAlignment.TopCenter)
                return new Point(rect.Left + center + padding.Left, rect.Top + padding.Top);
            else if (align == ContentAlignment.TopLeft)
                return new Point(rect.Left + padding.Left, rect.Top + padding.Top);
            else if (align == ContentAlignment.TopRight)
                return new Point(rect.Right - padding.Right, rect.Top + padding.Top);
            return Point.Empty;
        }

        /// <summary>
        /// The anchor from CalculateAlignment is moved back by the item size so the item sits on
        /// the aligned edge. Continuing the example above, a 20x10 item at MiddleCenter is placed
        /// at (50,35).
        /// </summary>
        protected static Point CalculateItemAlignment(Rectangle rect, Size item, ContentAlignment align, Padding padding)
        {
            int center = item.Width / 2;
            int middle = item.Height / 2;
            Point point = CalculateAlignment(rect, align, padding);
            if (align == ContentAlignment.BottomCenter)
                return new Point(point.X - center, point.Y - item.Height);
            else if (align == ContentAlignment.BottomLeft)
                return new Point(point.X, point.Y - item.Height);
            else if (align == ContentAlignment.BottomRight)
                return new Point(point.X - item.Width, point.Y - item.Height);
            else if (align == ContentAlignment.MiddleCenter)
                return new Point(point.X - center, point.Y - middle);
            else if (align == ContentAlignment.MiddleLeft)
                return new Point(point.X, point.Y - middle);
            else if (align == ContentAlignment.MiddleRight)
                return new Point(point.X - item.Width, point.Y - middle);
            else if (align == ContentAlignment.TopCenter)
                return new Point(point.X - center, point.Y);
            else if (align == ContentAlignment.TopLeft)
                return point;
            else if (align == ContentAlignment.TopRight)
                return new Point(point.X - item.Width, point.Y);
            // Reached only for alignments that match none of the cases, and then it is the point
            // from CalculateAlignment without adjustment.
            return point;
        }

        protected static Point CalculateTextAlignment(Rectangle rect, string text, Font font, ContentAlignment align, Padding padding)
        {
            // Measures with TextRenderer and the default flags, so the size used for placement is
            // the text's single-block extent without wrapping limits.
            Size size = TextRenderer.MeasureText(text, font);
            return CalculateItemAlignment(rect, size, align, padding);
        }

        protected static Point CalculateImageAlignment(Rectangle rect, Image image, ContentAlignment align, Padding padding)
        {
            return CalculateItemAlignment(rect, image.Size, align, padding);
        }

        public static bool IsAnyTopAlign(ContentAlignment align)
        {
            return (align & anyTop) != 0;
        }

        public static bool IsAnyBottomAlign(ContentAlignment align)
        {
            return (align & anyBottom) != 0;
        }

        public static bool IsAnyCenterAlign(ContentAlignment align)
        {
            return (align & anyCenter) != 0;
        }

        public static bool IsAnyMiddleAlign(ContentAlignment align)
        {
            return (align & anyMiddle) != 0;
        }

        public static bool IsAnyLeftAlign(ContentAlignment align)
        {
            return (align & anyLeft) != 0;
        }

        public static bool IsAnyRightAlign(ContentAlignment align)
        {
            return (align & anyRight) != 0;
        }

        /// <summary>
        /// TextFormatFlags.Default is zero, so top and left alignments add no bits and leave GDI
        /// text at its top-left default. For example, BottomRight gives Bottom|Right plus
        /// SingleLine or WordBreak.
        /// </summary>
        public static TextFormatFlags CreateTextFormatFlags(bool singleLine, ContentAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            if (IsAnyTopAlign(align))
                flags |= TextFormatFlags.Default;
            else if (IsAnyBottomAlign(align))
                flags |= TextFormatFlags.Bottom;
            else if (IsAnyMiddleAlign(align))
                flags |= TextFormatFlags.VerticalCenter;

            if (IsAnyLeftAlign(align))
                flags |= TextFormatFlags.Default;
            else if (IsAnyRightAlign(align))
                flags |= TextFormatFlags.Right;
            else if (IsAnyCenterAlign(align))
                flags |= TextFormatFlags.HorizontalCenter;

            // Single-line text is kept on one line, and multi-line text wraps at word boundaries
            // within the bounds.
            if (singleLine)
                flags |= TextFormatFlags.SingleLine;
            else
                flags |= TextFormatFlags.WordBreak;

            return flags;
        }
        #endregion

        #region Drawing Helper Methods
        public static bool CanDrawColor(Color color)
        {
            // Compares by Color equality against Color.Transparent rather than testing alpha.
            return color != Color.Transparent;
        }

        public static bool CanDrawColor(SingleColor color)
        {
            // Checks the normal, selected, checked, pushed and hovered colors; any one of them
            // being transparent makes the style undrawable.
            return color.Normal != Color.Transparent && color.Selected != Color.Transparent && color.Checked != Color.Transparent && color.Pushed != Color.Transparent && color.Hovered != Color.Transparent;
        }

        public static bool CanDrawColor(GradientColor color)
        {
            // A gradient is drawable only when both its start and end colors are.
            return CanDrawColor(color.Start) && CanDrawColor(color.End);
        }

        public void FillRoundRect(Graphics graphics, Brush brush, Rectangle rect, int radius)
        {
            DrawFillRoundRect(graphics, null, brush, rect, radius);
        }

        public void DrawRoundRect(Graphics graphics, Pen pen, Rectangle rect, int radius)
        {
            DrawFillRoundRect(graphics, pen, null, rect, radius);
        }

        protected void DrawFillRoundRect(Graphics graphics, Pen pen, Brush brush, Rectangle rectangle, int radius)
        {
            int x = rectangle.Left;
            int y = rectangle.Top;
            int width = rectangle.Width;
            int height = rectangle.Height;
            // Shifting left by one doubles the radius into the diameter of each corner ellipse.
            int diameter = radius << 1;
            // The path runs clockwise from the top-left corner: each 90-degree arc
            // (DefaultGradientAngle doubles as the sweep here) is joined to the next by a straight
            // edge. The arcs start at 180, 270, 0 and 90 degrees for the top-left, top-right,
            // bottom-right and bottom-left corners. For example, rect (0,0,100,50) with radius 10
            // puts the first arc in the square (0,0,20,20).
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, diameter, diameter, 180, DefaultGradientAngle);
            path.AddLine(x + radius, y, x + width - radius, y);
            path.AddArc(x + width - diameter, y, diameter, diameter, 270, DefaultGradientAngle);
            path.AddLine(x + width, y + radius, x + width, y + height - radius);
            path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, DefaultGradientAngle);
            path.AddLine(x + width - radius, y + height, x + radius, y + height);
            path.AddArc(x, y + height - diameter, diameter, diameter, DefaultGradientAngle, DefaultGradientAngle);
            path.AddLine(x, y + height - radius, x, y + radius);

            // The fill is painted before the outline, so when both are given the pen's stroke lies
            // on top of the fill.
            if (brush != null)
                graphics.FillPath(brush, path);
            if (pen != null)
                graphics.DrawPath(pen, path);

            // The path owns GDI+ resources and is released once the drawing is done.
            path.Dispose();
        }

        public void DrawRotatedString(Graphics graphics, string s, Font font, Brush brush, int X, int Y, Size size, float angle)
        {
            // Saving the graphics state and restoring it afterwards keeps the translation and
            // rotation from leaking into later drawing on the same Graphics.
            GraphicsState state = graphics.Save();
            // Moves the origin to the center of size (integer division), so the rotation pivots
            // around that center and X and Y are offsets from it in the rotated coordinate system.
            graphics.TranslateTransform(size.Width / 2, size.Height / 2);
            graphics.RotateTransform(angle);
            graphics.DrawString(s, font, brush, X, Y);
            graphics.Restore(state);
        }
        #endregion
    }
}

/*
 * Draws a bar or pie chart of a list of SimpleChartDataValue items onto a Windows Forms user
 * control. Each property setter stores its value and calls Invalidate, so the control repaints;
 * OnPaint then passes the Graphics to DrawChart, which picks a drawing method by ChartType and
 * draws the title and subtitle over the result. The two bar methods share the MinValue and
 * MaxValue scans to place a baseline and scale each item to the control's size less Frame on both
 * sides, while each item supplies its own outline, fill and text styling. The pie method instead
 * divides 360 degrees among the positive values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Chart
{
    /// <summary>
    /// A simple library of chart-like graphs for Windows Forms applications.
    /// </summary>
    public partial class SimpleChart : UserControl
    {
        /// <summary>
        /// BarChartHoricontal grows bars up or down from a horizontal baseline, BarChartVertical
        /// grows them left or right from a vertical one; DrawChart switches on these values to
        /// choose the drawing method.
        /// </summary>
        public enum ChartTypeType { BarChartVertical = 0, BarChartHoricontal = 1, PieChart = 2 }
        /// <summary>
        /// Picks the text written on each bar; DrawPieChart draws no text, so this has no effect on
        /// pie charts.
        /// </summary>
        public enum FigureTextType { None, Index, Value, Label, LabelAndValue }
        /// <summary>
        /// The first word of each name maps to StringFormat.LineAlignment and the second to
        /// StringFormat.Alignment, with Top or Left as Near, Middle or Center as Center, and Bottom
        /// or Right as Far.
        /// </summary>
        public enum TextAlignmentType { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

        /// <summary>
        /// Backing list for Values; the Values getter replaces a null here with a new empty list.
        /// </summary>
        List<SimpleChartDataValue> _values = new List<SimpleChartDataValue>();
        ChartTypeType _chartType = ChartTypeType.BarChartHoricontal;
        /// <summary>
        /// Pixels taken off each bar's slot thickness, which leaves the gap between neighbouring
        /// bars.
        /// </summary>
        int _space = 5;
        /// <summary>
        /// Margin in pixels on each side of the plotted area: the bar methods subtract 2 * Frame
        /// from the span they scale to, and the pie is inset by it.
        /// </summary>
        int _frame = 5;
        Color _baselineColor = Color.DarkGray;
        FigureTextType _figureText = FigureTextType.Label;
        TextAlignmentType _textAlignment = TextAlignmentType.MiddleCenter;
        TextAlignmentType _titleAlignment = TextAlignmentType.TopCenter;
        TextAlignmentType _subTitleAlignment = TextAlignmentType.BottomCenter;
        string _title = string.Empty;
        string _subTitle = string.Empty;
        /// <summary>
        /// Default title font; bar text does not use it, because each item carries its own Font.
        /// </summary>
        Font _font = new Font("Microsoft Sans Serif", 20, FontStyle.Bold);
        Font _subFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
        Color _subTitleColor = Color.DarkGray;

        public SimpleChart()
        {
            // Creates the components container that Dispose in the designer part releases.
            InitializeComponent();
        }

        /// <summary>
        /// DrawChart reads this for the title only; the subtitle uses SubFont and bar text uses
        /// each item's Font.
        /// </summary>
        public Font Font {
            get { return _font; }
            set { _font = value; Invalidate(); }
        }

        public Font SubFont {
            get { return _subFont; }
            set { _subFont = value; Invalidate(); }
        }

        public TextAlignmentType TextAlignment {
            get { return _textAlignment; }
            set { _textAlignment = value; Invalidate(); }
        }

        public TextAlignmentType TitleAlignment {
            get { return _titleAlignment; }
            set { _titleAlignment = value; Invalidate(); }
        }

        public TextAlignmentType SubTitleAlignment {
            get { return _subTitleAlignment; }
            set { _subTitleAlignment = value; Invalidate(); }
        }

        // Data Values: 使用者が設定したグラフデータの集合。

        [Localizable(false)]
        public List<SimpleChartDataValue> Values {
            // Returns an empty list instead of null, so MaxValue, MinValue and the drawing loops
            // never enumerate null; adding to or changing the returned list does not call
            // Invalidate, so the chart only updates on the next repaint.
            get { if (_values == null) { _values = new List<SimpleChartDataValue>(); } return _values; }
            set { _values = value; Invalidate(); }
        }

        // Chart Type: BarChartVertical, BarChartHorizontal, PieChart

        [Localizable(false)]
        public ChartTypeType ChartType {
            // Read once per paint by DrawChart to choose which drawing method runs.
            get { return _chartType; }
            set { _chartType = value; Invalidate(); }
        }

        // Figure Text: None, Index, Value, Label or Label and Value

        public FigureTextType ValueText {
            // Stored in _figureText; the bar methods switch on it after filling each bar.
            get { return _figureText; }
            set { _figureText = value; Invalidate(); }
        }

        // Space: 図形の間の空間。

        public int Space {
            // Enters the bar thickness formula twice, in the slot width and as the amount taken
            // off each bar.
            get { return _space; }
            set { _space = value; Invalidate(); }
        }

        // Frame: グラフ図形とコントロール間の空間。

        public int Frame {
            // Changes both the bar scale and the pie area on the next paint.
            get { return _frame; }
            set { _frame = value; Invalidate(); }
        }

        // Sub Title Color: サブタイトルの文字の色。

        public Color SubTitleColor {
            // Used only for the subtitle brush; the title uses the control's ForeColor.
            get { return _subTitleColor; }
            set { _subTitleColor = value; Invalidate(); }
        }

        // Baseline Color: 基準線の色。

        public Color BaselineColor {
            // Colour of the one-pixel baseline drawn by both bar methods.
            get { return _baselineColor; }
            set { _baselineColor = value; Invalidate(); }
        }

        public string Title {
            get { return _title; }
            set { _title = value; Invalidate(); }
        }

        public string SubTitle {
            get { return _subTitle; }
            set { _subTitle = value; Invalidate(); }
        }

        /// <summary>
        /// Width and Height are integers, so the halves are truncated before becoming floats: a
        /// Width of 101 gives X = 50.
        /// </summary>
        public PointF CenterPoint()
        {
            return new PointF() { X = (this.Width / 2), Y = (this.Height / 2) };
        }

        /// <summary>
        /// Starts from 0, so the result is never below 0: values 3 and 7 give 7, while -4 and -2
        /// give 0.
        /// </summary>
        public float MaxValue()
        {
            float Value = 0f;
            foreach (SimpleChartDataValue i in Values)
                Value = Math.Max(i.Value, Value);

            return Value;
        }
        /// <summary>
        /// Starts from 0, so the result is never above 0: values 3 and 7 give 0, while -4 and 2
        /// give -4.
        /// </summary>
        public float MinValue()
        {
            float Value = 0;

            foreach (SimpleChartDataValue i in Values)
                Value = Math.Min(i.Value, Value);

            return Value;
        }

        /// <summary>
        /// Draws nothing at all, titles included, when there are no values or the control has zero
        /// width or height.
        /// </summary>
        public void DrawChart(Graphics e)
        {
            // データが空の場合は終了。
            if (Values == null || Values.Count <= 0 || this.Height == 0 || this.Width == 0) return;

            // A ChartType outside the three cases draws no chart, but the titles below are still
            // drawn.
            switch (ChartType) {
            case ChartTypeType.BarChartHoricontal: DrawBarChartHoricontal(e, Values.Count); break;
            case ChartTypeType.BarChartVertical: DrawBarChartVertical(e, Values.Count); break;
            case ChartTypeType.PieChart: DrawPieChart(e, Values.Count); break;
            }
            // Title and subtitle share one text box inset by a fixed 5 pixels, independent of
            // Frame; both are drawn after the chart, so they sit on top of it.
            RectangleF fRect = new RectangleF(5, 5, this.Width - 10, this.Height - 10);
            // Same alignment mapping as the enum comment describes; the title is drawn in the
            // control's ForeColor with Font.
            if (!string.IsNullOrEmpty(Title)) {
                StringFormat sFormat = new StringFormat();
                switch (TitleAlignment) {
                case TextAlignmentType.TopLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.TopCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.TopRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.MiddleLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.MiddleCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.MiddleRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.BottomLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                case TextAlignmentType.BottomCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                case TextAlignmentType.BottomRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                }
                SolidBrush fBrush = new SolidBrush(this.ForeColor);
                e.DrawString(this.Title, Font, fBrush, fRect, sFormat);
            }
            // Drawn after the title with the same box, so matching alignments for both make the
            // two texts overlap.
            if (!string.IsNullOrEmpty(SubTitle)) {
                StringFormat sFormat = new StringFormat();
                switch (SubTitleAlignment) {
                case TextAlignmentType.TopLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.TopCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.TopRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentType.MiddleLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.MiddleCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.MiddleRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Center;
                    break;
                case TextAlignmentType.BottomLeft:
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                case TextAlignmentType.BottomCenter:
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                case TextAlignmentType.BottomRight:
                    sFormat.Alignment = StringAlignment.Far;
                    sFormat.LineAlignment = StringAlignment.Far;
                    break;
                }
                SolidBrush fBrush = new SolidBrush(this.SubTitleColor);
                e.DrawString(SubTitle, SubFont, fBrush, fRect, sFormat);
            }
        }

        /// <summary>
        /// Keeps fRect when the measured text fits its height. Otherwise it sets the height to the
        /// text height and moves Y up by that amount, so the box ends at the old top edge and the
        /// text sits just above the bar. Example: a bar at Y = 150 with height 10 and text 24 high
        /// gives Y = 126, height 24.
        /// </summary>
        public RectangleF AdjustTextRect(Graphics context, Font font, string text, RectangleF fRect)
        {
            RectangleF fNewRect = fRect;
            SizeF Value = context.MeasureString(text, font);
            if (Value.Height > fNewRect.Height)
            {
                fNewRect.Height = Value.Height;
                fNewRect.Y -= Value.Height;
            }

            return fNewRect;
        }


        /// <summary>
        /// Bars stand side by side across the width, each in a slot of Size pixels starting at
        /// Frame, and rise above or hang below the baseline according to sign.
        /// </summary>
        public void DrawBarChartHoricontal(Graphics e, int valueCount)
        {
            RectangleF Text = new RectangleF();
            // Integer slot width for each bar. Example: Width 400, Frame 5, four values, Space 5
            // gives (400 - (10 + (4 - 5))) / 4 = 391 / 4 = 97.
            int Size = (this.Width - ((2 * Frame) + (valueCount - Space))) / valueCount;
            float maxValue = 0;
            float MinValue = this.MinValue();
            float MaxValue = this.MaxValue();
            float baseline = 0;
            // Because MinValue is at most 0 and MaxValue at least 0, the first branch is taken
            // only when no value is positive, and otherwise the second. Example: values -2 and 6
            // with Height 200 and Frame 5 give maxValue 8 and baseline 195 - 2 / 8 * 190 = 147.5.
            // With all values negative the baseline lands at Frame, so bars hang down from the
            // top.
            if (MinValue <= 0 & MaxValue <= 0)
            {
                maxValue = Math.Abs(MinValue);
                baseline = this.Height - Frame - (Math.Abs(MinValue) / maxValue * (this.Height - (2 * Frame)));
            }
            else if (MinValue <= 0 & MaxValue >= 0)
            {
                maxValue = Math.Abs(MinValue) + MaxValue;
                baseline = this.Height - Frame - (Math.Abs(MinValue) / maxValue * (this.Height - (2 * Frame)));
            }
            else if (MinValue >= 0 & MaxValue >= 0)
            {
                maxValue = Math.Abs(MaxValue);
                baseline = this.Height - Frame;
            }
            // The baseline spans the full control width, not just the area inside Frame.
            e.DrawLine(new Pen(BaselineColor, 1), 0, baseline, this.Width, baseline);
            int index = 0;
            foreach (SimpleChartDataValue i in Values)
            {
                // Signed bar length in pixels; with the example above, 6 scales to 6 / 8 * 190 =
                // 142.5.
                float Value = i.Value / maxValue * (this.Height - (2 * Frame));
                // Bars one pixel long or less are not drawn, and because index only advances in
                // the text switch further down, the next bar takes over this bar's slot.
                if (Math.Abs(Value) <= 1)
                {
                }
                else
                {
                    Rectangle Data = new Rectangle();
                    // For a negative value, baseline - Value - |Value| equals the baseline, so the
                    // rectangle starts there and extends |Value| pixels downward; a positive bar
                    // starts Value pixels above the baseline and ends on it. With the example, 6
                    // gives a rectangle at Y 5, height 142.
                    if (i.Value < 0)
                        Data = new Rectangle(Frame + (index * Size), (int)(baseline - Value - Math.Abs(Value)), Size - Space, (int)Math.Abs(Value));
                    else
                        Data = new Rectangle(Frame + (index * Size), (int)(baseline - Value), Size - Space, (int)Value);

                    // The pen width is the numeric value of the FrameWidth enum member.
                    Pen drawPen = new Pen(i.FrameColor, (int)i.FrameWidth);

                    // The outline is drawn before the fill, so the fill covers the part of the
                    // outline that lies inside the rectangle.
                    if (i.FrameWidth != SimpleChartDataValue.FrameLineWidthType.Pixel0)
                        e.DrawRectangle(drawPen, Data);

                    Brush DrawBrush = null;
                    // Each style builds its own brush from the item's colours; a FillStyle outside
                    // these four cases leaves the bar unfilled.
                    switch (i.FillStyle) {
                    case SimpleChartDataValue.FillStyleType.Color:
                        DrawBrush = new SolidBrush(i.FillColor);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Gradient:
                        DrawBrush = new LinearGradientBrush(Data, i.FillColor, i.FillSecondColor, i.GradientMode);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Brush:
                        DrawBrush = new HatchBrush(i.HatchBrush, i.FillColor, i.FillSecondColor);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Image:
                        DrawBrush = new TextureBrush(i.FillImage);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    }
                    // Text starts out as the bar's own rectangle, so alignment is relative to the
                    // bar unless AdjustTextRect moves it.
                    Text = new RectangleF(Data.X, Data.Y, Data.Width, Data.Height);
                    int X = Data.Top + ((Data.Top + Data.Width) / 2);
                    int Y = Data.Left + ((Data.Left + Data.Height) / 2);
                    StringFormat sFormat = new StringFormat();
                    // Same alignment mapping as for the titles, applied here to the text inside
                    // each bar.
                    switch (TextAlignment) {
                    case TextAlignmentType.TopLeft:
                        sFormat.Alignment = StringAlignment.Near;
                        sFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.TopCenter:
                        sFormat.Alignment = StringAlignment.Center;
                        sFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.TopRight:
                        sFormat.Alignment = StringAlignment.Far;
                        sFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.MiddleLeft:
                        sFormat.Alignment = StringAlignment.Near;
                        sFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.MiddleCenter:
                        sFormat.Alignment = StringAlignment.Center;
                        sFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.MiddleRight:
                        sFormat.Alignment = StringAlignment.Far;
                        sFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.BottomLeft:
                        sFormat.Alignment = StringAlignment.Near;
                        sFormat.LineAlignment = StringAlignment.Far;
                        break;
                    case TextAlignmentType.BottomCenter:
                        sFormat.Alignment = StringAlignment.Center;
                        sFormat.LineAlignment = StringAlignment.Far;
                        break;
                    case TextAlignmentType.BottomRight:
                        sFormat.Alignment = StringAlignment.Far;
                        sFormat.LineAlignment = StringAlignment.Far;
                        break;
                    }
                    // Each bar's text uses the item's FontColor and Font.
                    SolidBrush fontBrush = new SolidBrush(i.FontColor);
                    switch (ValueText) {
                    // Each of the five cases advances index, which moves the next bar one slot
                    // along.
                    case FigureTextType.None: index++; break;
                    case FigureTextType.Index:
                        index++;
                        // index is advanced before it is written, so the first drawn bar shows 1.
                        Text = AdjustTextRect(e, i.Font, index.ToString(), Text);
                        e.DrawString(index.ToString(), i.Font, fontBrush, Text, sFormat);
                        break;
                    case FigureTextType.Label:
                        index++;
                        Text = AdjustTextRect(e, i.Font, i.Label, Text);
                        e.DrawString(i.Label, i.Font, fontBrush, Text, sFormat);
                        break;
                    case FigureTextType.Value:
                        index++;
                        Text = AdjustTextRect(e, i.Font, i.Value.ToString(), Text);
                        e.DrawString(i.Value.ToString(), i.Font, fontBrush, Text, sFormat);
                        break;
                    case FigureTextType.LabelAndValue:
                        index++;
                        // Label and value are written on two lines, the value in parentheses, for
                        // example "Apples" then "(6)".
                        string labelAndValue = string.Format("{0}\n({1})", i.Label, i.Value);
                        Text = AdjustTextRect(e, i.Font, labelAndValue, Text);
                        e.DrawString(labelAndValue, i.Font, fontBrush, Text, sFormat);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Bars are stacked top to bottom in slots of Size pixels and grow sideways from a vertical
        /// baseline. Positive bars extend left of the baseline and negative ones right, so with no
        /// negative values the baseline sits at Width - Frame and bars grow leftward from the right
        /// edge.
        /// </summary>
        public void DrawBarChartVertical(Graphics e, int ValueCount)
        {
            RectangleF Text = new RectangleF();
            // Same slot formula as the horizontal chart, taken along Height instead of Width.
            int Size = (this.Height - ((2 * Frame) + (ValueCount - Space))) / ValueCount;
            float maxValue = 0;
            float MinValue = this.MinValue();
            float MaxValue = this.MaxValue();
            float baseline = 0;
            // Same branch choice as the horizontal chart, with Width in place of Height. Example:
            // values -2 and 6 with Width 300 and Frame 5 give maxValue 8 and baseline 295 - 0.25 *
            // 290 = 222.5.
            if (MinValue <= 0 & MaxValue <= 0)
            {
                maxValue = System.Math.Abs(MinValue);
                baseline = this.Width - Frame - (Math.Abs(MinValue) / maxValue * (this.Width - (2 * Frame)));
            }
            else if (MinValue <= 0 & MaxValue >= 0)
            {
                maxValue = Math.Abs(MinValue) + MaxValue;
                baseline = this.Width - Frame - (Math.Abs(MinValue) / maxValue * (this.Width - (2 * Frame)));
            }
            else if (MinValue >= 0 & MaxValue >= 0)
            {
                maxValue = Math.Abs(MaxValue);
                baseline = this.Width - Frame;
            }
            // Vertical baseline line from the top to the bottom edge of the control.
            e.DrawLine(new Pen(this.BaselineColor, 1), baseline, 0, baseline, this.Height);
            int index = 0;
            foreach (SimpleChartDataValue i in Values)
            {
                // Signed bar length along the width; in the example 6 scales to 217.5.
                float value = i.Value / maxValue * (this.Width - (2 * Frame));
                // Short bars are skipped without advancing index, as in the horizontal chart.
                if (Math.Abs(value) <= 1)
                {
                }
                else
                {
                    Rectangle Data = new Rectangle();
                    // A negative bar's left edge works out to the baseline and it extends
                    // rightward; a positive bar ends on the baseline. In the example, 6 gives a
                    // rectangle at X 5 that is 217 wide.
                    if (i.Value < 0)
                        Data = new Rectangle((int)(baseline - value - Math.Abs(value)), Frame + (index * Size), (int)Math.Abs(value), Size - Space);
                    else
                        Data = new Rectangle((int)(baseline - value), Frame + (index * Size), (int)value, Size - Space);

                    // Outline before fill, as in the horizontal chart.
                    Pen drawPen = new Pen(i.FrameColor, (int)i.FrameWidth);

                    if (i.FrameWidth != SimpleChartDataValue.FrameLineWidthType.Pixel0)
                        e.DrawRectangle(drawPen, Data);

                    Brush DrawBrush = null;
                    switch (i.FillStyle) {
                    case SimpleChartDataValue.FillStyleType.Color:
                        DrawBrush = new SolidBrush(i.FillColor);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Gradient:
                        DrawBrush = new LinearGradientBrush(Data, i.FillColor, i.FillSecondColor, i.GradientMode);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Brush:
                        DrawBrush = new HatchBrush(i.HatchBrush, i.FillColor, i.FillSecondColor);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    case SimpleChartDataValue.FillStyleType.Image:
                        DrawBrush = new TextureBrush(i.FillImage);
                        e.FillRectangle(DrawBrush, Data);
                        break;
                    }
                    // Unlike the horizontal chart, text is not passed through AdjustTextRect, so
                    // it stays within the bar's rectangle and may be clipped on thin bars.
                    Text = new RectangleF(Data.X, Data.Y, Data.Width, Data.Height);
                    int X = Data.Top + ((Data.Top + Data.Width) / 2);
                    int Y = Data.Left + ((Data.Left + Data.Height) / 2);
                    SolidBrush fontBrush = new SolidBrush(i.FontColor);
                    StringFormat Align = new StringFormat();
                    switch (TextAlignment) {
                    case TextAlignmentType.TopLeft:
                        Align.Alignment = StringAlignment.Near;
                        Align.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.TopCenter:
                        Align.Alignment = StringAlignment.Center;
                        Align.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.TopRight:
                        Align.Alignment = StringAlignment.Far;
                        Align.LineAlignment = StringAlignment.Near;
                        break;
                    case TextAlignmentType.MiddleLeft:
                        Align.Alignment = StringAlignment.Near;
                        Align.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.MiddleCenter:
                        Align.Alignment = StringAlignment.Center;
                        Align.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.MiddleRight:
                        Align.Alignment = StringAlignment.Far;
                        Align.LineAlignment = StringAlignment.Center;
                        break;
                    case TextAlignmentType.BottomLeft:
                        Align.Alignment = StringAlignment.Near;
                        Align.LineAlignment = StringAlignment.Far;
                        break;
                    case TextAlignmentType.BottomCenter:
                        Align.Alignment = StringAlignment.Center;
                        Align.LineAlignment = StringAlignment.Far;
                        break;
                    case TextAlignmentType.BottomRight:
                        Align.Alignment = StringAlignment.Far;
                        Align.LineAlignment = StringAlignment.Far;
                        break;
                    }
                    // index advances in every case, and the Index text is 1-based.
                    switch (ValueText) {
                    case FigureTextType.None: index++; break;
                    case FigureTextType.Index:
                        index++;
                        e.DrawString(index.ToString(), i.Font, fontBrush, Text, Align);
                        break;
                    case FigureTextType.Label:
                        index++;
                        e.DrawString(i.Label, i.Font, fontBrush, Text, Align);
                        break;
                    case FigureTextType.Value:
                        index++;
                        e.DrawString(i.Value.ToString(), i.Font, fontBrush, Text, Align);
                        break;
                    case FigureTextType.LabelAndValue:
                        index++;
                        e.DrawString(string.Format("{0}\n({1})", i.Label, i.Value), i.Font, fontBrush, Text, Align);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only positive values get a slice; zero and negative values are left out of both the
        /// total and the drawing. The ValueCount parameter is not read.
        /// </summary>
        public void DrawPieChart(Graphics e, int ValueCount)
        {
            // Rectangle holding the pie's ellipse, inset by Frame on all sides; a non-square
            // control gives an elliptical pie.
            Rectangle Aria = new Rectangle(Frame, Frame, this.Width - (2 * Frame), this.Height - (2 * Frame));
            float MaxValue = 0;
            // Total of the positive values only; with values 1, 3 and -2 the total is 4.
            foreach (SimpleChartDataValue item in Values)
                if (item.Value > 0) MaxValue += item.Value;

            float Start = 0;
            foreach (SimpleChartDataValue item in Values)
            {
                if (item.Value > 0)
                {
                    // Degrees for this slice: in the example 1 gets 90 and 3 gets 270. Angles are
                    // measured clockwise from the positive x axis, as GDI+ does.
                    float Sweep = (360 / MaxValue) * item.Value;
                    Pen drawPen = new Pen(item.FrameColor, (int)item.FrameWidth);

                    // Outline before fill, so the fill covers the inner part of the slice's edge.
                    if (item.FrameWidth != SimpleChartDataValue.FrameLineWidthType.Pixel0)
                        e.DrawPie(drawPen, Aria, Start, Sweep);

                    Brush DrawBrush = null;
                    switch (item.FillStyle) {
                    case SimpleChartDataValue.FillStyleType.Color:
                        DrawBrush = new SolidBrush(item.FillColor);
                        e.FillPie(DrawBrush, Aria, Start, Sweep);
                        break;
                    case SimpleChartDataValue.FillStyleType.Gradient:
                        // The gradient is laid across the whole pie rectangle, so each slice shows
                        // only its own portion of that gradient.
                        DrawBrush = new LinearGradientBrush(Aria, item.FillColor, item.FillSecondColor, item.GradientMode);
                        drawPen = new Pen(DrawBrush);
                        e.FillPie(DrawBrush, Aria, Start, Sweep);
                        break;
                    case SimpleChartDataValue.FillStyleType.Brush:
                        DrawBrush = new HatchBrush(item.HatchBrush, item.FillColor, item.FillSecondColor);
                        e.FillPie(DrawBrush, Aria, Start, Sweep);
                        break;
                    case SimpleChartDataValue.FillStyleType.Image:
                        DrawBrush = new TextureBrush(item.FillImage);
                        e.FillPie(DrawBrush, Aria, Start, Sweep);
                        break;
                    }
                    // Each slice starts where the previous one ended, so the slices together cover
                    // the full 360 degrees.
                    Start += Sweep;
                }
            }
        }

        /// <summary>
        /// Base painting runs first and the chart is drawn over it; every setter's Invalidate call
        /// ends up here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawChart(e.Graphics);
        }
    }

}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Chart
{
    /// <summary>
    /// One bar or pie slice of a SimpleChart: its value, label and how it is drawn.
    /// </summary>
    public class SimpleChartDataValue
    {
        /// <summary>
        /// The numeric value is the pen width in pixels; Pixel0 draws no outline.
        /// </summary>
        public enum FrameLineWidthType { Pixel0 = 0, Pixel1 = 1, Pixel2 = 2, Pixel3 = 3 }
        public enum FillStyleType { Color, Gradient, Brush, Image }

        public SimpleChartDataValue()
        {
            Font = Control.DefaultFont;
            FontColor = Color.Black;
            FrameColor = Color.Black;
            FillColor = Color.SteelBlue;
            FillSecondColor = Color.White;
            FrameWidth = FrameLineWidthType.Pixel1;
            FillStyle = FillStyleType.Color;
            GradientMode = LinearGradientMode.Vertical;
            HatchBrush = HatchStyle.BackwardDiagonal;
        }

        public float Value { get; set; }
        public string Label { get; set; }
        public Font Font { get; set; }
        public Color FontColor { get; set; }
        public Color FrameColor { get; set; }
        public FrameLineWidthType FrameWidth { get; set; }
        public FillStyleType FillStyle { get; set; }
        /// <summary>
        /// FillColor is the only colour of Color, the start of Gradient and the fore colour of Brush.
        /// </summary>
        public Color FillColor { get; set; }
        /// <summary>
        /// The end colour of Gradient and the back colour of Brush.
        /// </summary>
        public Color FillSecondColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public HatchStyle HatchBrush { get; set; }
        public Image FillImage { get; set; }
    }
}

/*
 * Draws a straight line from Location to BottomRightEdge; the stored size is negative for a line
 * that runs up or left. The selection properties turn that signed size into a positive bounding
 * box, which both HitTest and the selection outline use. XmlSerializer skips LineColor and stores
 * the color as the ARGB integer LineColorValue under the element name LineColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Alrivel.Jade.Pebbles.Object
{
    public class LineElement : DrawingElement
    {
        protected float _lineWidth = 1.0F;
        protected System.Drawing.Color _lineColor = Color.Black;

        [Category("Appearance")]
        public virtual float LineWidth
        {
            get { return _lineWidth; }
            set
            {
                _lineWidth = value;
                // Zero becomes 1, so LineWidth is never 0. Negative values are kept as given.
                if (_lineWidth == 0) _lineWidth = 1.0F;
            }
        }

        [XmlIgnore, Category("Appearance")]
        public virtual System.Drawing.Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        [XmlElement("LineColor"), Browsable(false)]
        public virtual int LineColorValue
        {
            get { return _lineColor.ToArgb(); }
            set { _lineColor = Color.FromArgb(value); }
        }

        public LineElement()
        {
            _name = "Line";
        }

        [XmlIgnore]
        public override Point SelectionLocation
        {
            get
            {
                // Moves the corner to the top-left when a side is negative. Location (100, 50)
                // with size (-30, 20) becomes (70, 50), with size (30, 20).
                Point ret = base.SelectionLocation;

                if (base.SelectionSize.Width < 0) ret.X = ret.X - (Math.Abs(base.SelectionSize.Width));
                if (base.SelectionSize.Height < 0) ret.Y = ret.Y - (Math.Abs(base.SelectionSize.Height));

                return ret;
            }
        }

        [XmlIgnore]
        public override Size SelectionSize
        {
            get { return new Size(Math.Abs(base.SelectionSize.Width), Math.Abs(base.SelectionSize.Height)); }
        }

        /// <summary>
        /// Tests against the whole bounding box with inclusive edges. For a diagonal line, a point
        /// far from the stroke still counts as a hit.
        /// </summary>
        public override bool HitTest(Point p)
        {
            Point ptBottomRight = new Point(SelectionLocation.X + SelectionSize.Width, SelectionLocation.Y + SelectionSize.Height);

            if (p.X >= SelectionLocation.X)
                if (p.Y >= SelectionLocation.Y)
                    if (p.X <= ptBottomRight.X)
                        if (p.Y <= ptBottomRight.Y)
                            return true;

            return false;
        }

        public override void Paint(Graphics context, Point offset)
        {
            context.DrawLine(new System.Drawing.Pen(_lineColor, LineWidth), Location, BottomRightEdge);

            if (IsSelected)
                context.DrawRectangle(SelectedBasePen, new Rectangle(SelectionLocation, SelectionSize));
        }


    }//end class
}//end namespace

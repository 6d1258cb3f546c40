/*
 * Models a flow diagram in memory and paints it with GDI+: a container holds a canvas size and an
 * ordered list of drawing elements (rectangles, ellipses, free text, bitmaps), and each element
 * paints itself and answers hit tests from its Location and Size. The container is written and
 * read with XmlSerializer, so each element's colors are also exposed as ARGB ints. Text-bearing
 * shapes measure their strings during Paint and then raise their reported Size to fit, so sizes
 * only reflect the text after a paint pass. Image elements share one static name-to-image
 * dictionary, which must be filled before StaticImageElement instances are created or loaded.
 * IsReadOnly drops writes to data properties and IsLocked drops writes to Location and Size, both
 * without error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.Jade.Pebbles.Object
{
    #region container
    /// <summary>
    /// XmlInclude registers each concrete element type so that the List&lt;DrawingElement&gt; can
    /// hold subclasses; XmlSerializer then tags each item with its runtime type and can rebuild it
    /// on load.
    /// </summary>
    [Serializable]
    [XmlRoot("JadeFlowDiagramContainer")]
    [XmlInclude(typeof(RectangularElement))]
    [XmlInclude(typeof(RectangularTextElement))]
    [XmlInclude(typeof(ElipseElement))]
    [XmlInclude(typeof(ElipseTextElement))]
    [XmlInclude(typeof(ImageElement))]
    [XmlInclude(typeof(StaticImageElement))]
    [XmlInclude(typeof(LineElement))]
    [XmlInclude(typeof(TextElement))]
    [XmlInclude(typeof(RelationElement))]
		public class FlowDiagramContainer
    {

				#region Attributes

        /// <summary>
        /// Id has only a getter, so XmlSerializer leaves it out and a loaded container gets a fresh
        /// Guid rather than the saved one.
        /// </summary>
        protected Guid _id = Guid.NewGuid();
        protected string _name = "FlowDiagram";
        /// <summary>
        /// Starts as Size.Empty (0 by 0) until the caller sets a real canvas size.
        /// </summary>
        protected Size _canvasSize = Size.Empty;
        /// <summary>
        /// Elements returns this live list rather than a copy, so callers add and remove shapes on
        /// it directly; the setter can replace it outright.
        /// </summary>
        protected List<DrawingElement> _elements = new List<DrawingElement>();

				#endregion

				#region Properties
				
		    [System.ComponentModel.Browsable(false)]
        public virtual Guid Id
        {
            get
            {
                return _id;
            }
        }

        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
							_name = value;
            }
        }
        public virtual Size CanvasSize
        {
            get
            {
                return _canvasSize;
            }
            set
            {
                _canvasSize = value;
            }
        }

        public virtual List<DrawingElement> Elements
        {
            get
            {
                return _elements;
            }
            set
            {
                _elements = value;
            }
        }
				#endregion

				#region Methods

				//要素を返す
				public DrawingElement FindElementById(Guid id)
				{
					// Linear scan in list order; if two elements share an Id, the earlier one is
					// returned, and null comes back when nothing matches, including on an empty
					// list.
					foreach (DrawingElement item in _elements) {
            if (item.Id == id) {
							return item;
            }
          }
					return null;
				}

				//指定したクラスの要素を返す
        public List<DrawingElement> FindElementsByType(Type type)
        {
          // Only exact runtime types match, because GetType().Equals does not look at inheritance:
          // asking for RectangularElement does not return RectangularTextElement items. A null
          // type matches nothing and gives an empty list.
          List<DrawingElement> result = new List<DrawingElement>();
          foreach (DrawingElement item in _elements) {
              if (item.GetType().Equals(type)) {
                result.Add(item);
              }
          }
          return result;
        }

				//指定したクラスの要素を返す（反転）
        public List<DrawingElement> FindElementsByTypeInversion(Type inverseType)
        {
          // The exact complement of FindElementsByType: subclasses of inverseType are kept, and a
          // null inverseType returns every element. The new list holds the same element objects,
          // not copies.
          List<DrawingElement> result = new List<DrawingElement>();
          foreach (DrawingElement item in _elements) {
              if (!item.GetType().Equals(inverseType)) {
                result.Add(item);
              }
          }
          return result;
        }

				#endregion

    }
    #endregion

    #region element
    
		/// <summary>
		/// Base for every shape: it keeps identity, placement, the read-only and lock flags and an
		/// opaque Data payload, and it provides hit testing, selection-frame geometry and the Paint
		/// entry points that subclasses implement. Every geometry helper reads the virtual Location
		/// and Size, so subclasses that compute Size (text, images) change hit testing and
		/// selection frames too.
		/// </summary>
		public abstract class DrawingElement
		{

				#region Attributes

        /// <summary>
        /// Unlike the container's Id, this one has a setter, so it survives an XML round trip and
        /// FindElementById keeps working after load.
        /// </summary>
        protected Guid _id = Guid.NewGuid();
        protected string _name = "Element";
        protected Point _location = Point.Empty;
        protected Size _size = Size.Empty;
        protected bool _canResize = true;
        /// <summary>
        /// IsReadOnly guards Id, Name, Data and the subclass text and image setters; IsLocked
        /// guards only Location and Size. Color and font properties are guarded by neither.
        /// </summary>
        protected bool _isReadOnly;
        protected bool _isLocked;
        /// <summary>
        /// Arbitrary caller data; XmlSerializer can only write it if its runtime type is one the
        /// serializer knows.
        /// </summary>
        protected object _data;

        /// <summary>
        /// Selection is view state; it is also XmlIgnore on the property, so a loaded element
        /// always starts unselected.
        /// </summary>
        [NonSerialized]
        protected bool _isSelected;

				#endregion

				#region Properties
				
				[System.ComponentModel.Browsable(false)]
        public virtual Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                // A write while read-only is dropped silently, with no exception, so callers
                // cannot tell from the setter whether it took effect.
                if (!_isReadOnly) {
                  _id = value;
                }
            }
        }
				
				[System.ComponentModel.Category("Data")]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (!_isReadOnly) {
                  _name = value;
                }
            }
        }

				[System.ComponentModel.Browsable(false)]
				public virtual bool IsReadOnly
				{
						get
						{
								return _isReadOnly;
						}
						set
						{
								_isReadOnly = value;
						}
				}
				
				[System.ComponentModel.Browsable(false)]
				public virtual bool IsLocked
				{
						get
						{
								return _isLocked;
						}
						set
						{
								_isLocked = value;
						}
				}
				
				[System.ComponentModel.Browsable(false)]
				public virtual object Data
				{
						get
						{
								return _data;
						}
						set
						{
								if (!_isReadOnly) {
                  _data = value;
                }
						}
				}

				[System.ComponentModel.Category("Layout")]
        public virtual Point Location
        {
            get
            {
                return _location;
            }
            set
            {
                // When locked, moves are dropped silently; Size below follows the same rule, and
                // subclass Size setters that route through base.Size are blocked as well.
                if (!_isLocked) {
                  _location = value;
                }
            }
        }

				[System.ComponentModel.Category("Layout")]
        public virtual Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                if (!_isLocked) {
                  _size = value;
                }
            }
        }
				
				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
        public virtual bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

				/// <summary>
				/// Read-only here and always true for the base; TextElement and ImageElement
				/// override it to false.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual bool CanResize
				{
						get
						{
								return _canResize;
						}
				}

				/// <summary>
				/// Builds a new crimson, 2-pixel dashed pen on every read, used by each subclass to
				/// outline a selected element.
				/// </summary>
				[System.Xml.Serialization.XmlIgnore]
				protected Pen SelectedBasePen
				{
						get
						{
								return new Pen(Color.Crimson) { Width = 2.0F, DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
						}
				}
				
				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual Point Middle
				{
						get
						{
								// Integer division rounds the half sizes down: Location (0,0) with
								// Size (101,51) gives Middle (50,25).
								return new Point(this.Location.X + (this.Size.Width/2), this.Location.Y + (this.Size.Height/2));
						}
				}

				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual Point TopLeftEdge
				{
						get
						{
								return this.Location;
						}
				}
				
				/// <summary>
				/// With Location (10,20) and Size (100,50) this is (110,70); a negative width or
				/// height puts it left of or above Location.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual Point BottomRightEdge
				{
						get
						{
								return new Point(this.Location.X + this.Size.Width, this.Location.Y + this.Size.Height);
						}
				}

				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual Point SelectionLocation
				{
						get
						{
							  // Moves the frame 3 pixels outward, where outward depends on the
							  // sign of each dimension. Location (10,20), Size (100,50) gives
							  // (7,17); with width -100 the X step is +3 instead.
							  Point result = this.Location;
                if (this.Size.Width < 0) {
                    result.X += 3;
                } else {
                    result.X -= 3;
                }
								if (this.Size.Height < 0) {
										result.Y += 3;
								} else {
										result.Y -= 3;
								}
								return result;
						}
				}
				
				/// <summary>
				/// Grows each dimension by 7 away from zero, so together with SelectionLocation the
				/// frame clears the shape: Size (100,50) becomes (107,57), spanning x 7..114 for a
				/// shape covering 10..110.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				[System.Xml.Serialization.XmlIgnore]
				public virtual Size SelectionSize
				{
						get
						{
							  Size result = this.Size;
                if (this.Size.Width < 0)
                {
                    result.Width -= 7;
                }
                else
                {
                    result.Width += 7;
                }
								if (this.Size.Height < 0) {
										result.Height -= 7;
								} else {
										result.Height += 7;
								}
								return result;
						}
				}
				
				#endregion

				#region Methods

        /// <summary>
        /// Inclusive on all four edges. Because it needs Location ≤ p ≤ BottomRightEdge, an element
        /// with a negative width or height never registers a hit, and a 0 by 0 element only hits on
        /// its exact Location point.
        /// </summary>
        public virtual bool HitTest(Point p)
        {
				    if (p.X >= this.Location.X) {
			          if (p.Y >= this.Location.Y) {
				            if (p.X <= this.BottomRightEdge.X) {
					              if (p.Y <= this.BottomRightEdge.Y) {
						                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when p lies in a square of side 2*delta centred on the bottom-right corner, edges
        /// included. BottomRightEdge (110,70) with delta 4 accepts x 106..114 and y 66..74.
        /// </summary>
        public virtual bool IsNearEdge(Point p, int delta)
        {
			      Point bottomRightEdge = new Point(this.BottomRightEdge.X - delta, this.BottomRightEdge.Y - delta);
				    Point edgeDelta = new Point(this.BottomRightEdge.X + delta, this.BottomRightEdge.Y + delta);
				    if (p.X >= bottomRightEdge.X) {
				        if (p.Y >= bottomRightEdge.Y) {
				            if (p.X <= edgeDelta.X) {
							          if (p.Y <= edgeDelta.Y) {
									          return true;
                        }
                    }
                }
            }
						return false;
        }

        /// <summary>
        /// Subclasses draw at their own Location; the offset argument is passed along the chain.
        /// </summary>
        public abstract void Paint(Graphics context, Point offset);

				/// <summary>
				/// Convenience overload that paints with a zero offset through the abstract
				/// overload.
				/// </summary>
				public virtual void Paint(Graphics context)
				{
						this.Paint(context, Point.Empty);
				}

				#endregion

		}

		//矩形
		public class RectangularElement : DrawingElement
		{

				#region Attributes

        /// <summary>
        /// Default look is a dim gray border over a vertical gradient from light steel blue at the
        /// top to white at the bottom.
        /// </summary>
        protected Color _borderColor = Color.DimGray;
        protected Color _contentColorBegin = Color.LightSteelBlue;
        protected Color _contentColorEnd = Color.White;

        #endregion

        #region Properties

        /// <summary>
        /// Color is excluded from XML and saved instead through BorderColorValue as a single ARGB
        /// int, which FromArgb turns back into the same channels on load; the two content colors
        /// follow the same pattern.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color BorderColor
        {
            get {
                return _borderColor;
            }
            set {
                _borderColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("BorderColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int BorderColorValue
        {
            get
            {
                return this._borderColor.ToArgb();
            }
            set
            {
                _borderColor = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color ContentColorBegin
        {
            get {
                return _contentColorBegin;
            }
            set {
                _contentColorBegin = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ContentColorBegin")]
        [System.ComponentModel.Browsable(false)]
        public virtual int ContentColorBeginValue
        {
            get
            {
                return this._contentColorBegin.ToArgb();
            }
            set
            {
                _contentColorBegin = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color ContentColorEnd
        {
            get {
                return _contentColorEnd;
            }
            set {
                _contentColorEnd = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ContentColorEnd")]
        [System.ComponentModel.Browsable(false)]
        public virtual int ContentColorEndValue
        {
            get
            {
                return this._contentColorEnd.ToArgb();
            }
            set
            {
                _contentColorEnd = Color.FromArgb(value);
            }
        }

				#endregion

				#region Methods
				
				/// <summary>
				/// Only the default display name is set here; Size stays 0 by 0, so nothing paints
				/// until a size is assigned.
				/// </summary>
				public RectangularElement()
				{
						_name = "Rectangular";
				}

				public override Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                // Stores absolute values, so a drag that produces (-40, 30) stores (40, 30)
                // without moving Location; a negative size therefore never reaches HitTest for
                // this class.
                base.Size = new Size(Math.Abs(value.Width), Math.Abs(value.Height));
            }
        }

				public override void Paint(Graphics context, Point offset)
				{
						// Nothing is drawn while width or height is zero, which includes the
						// state of a new element.
						if (Size.Width != 0 && Size.Height != 0) {
              // LinearGradientBrush cannot be built over a rectangle with zero width or height,
              // which is one more reason for the check above.
              Rectangle rectangle = new Rectangle(Location, Size);
              // Vertical mode fades from ContentColorBegin at the top edge to ContentColorEnd at
              // the bottom.
              Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rectangle, _contentColorBegin, _contentColorEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
              context.FillRectangle(brush, rectangle);
              context.DrawRectangle(new Pen(_borderColor), rectangle);

              // The selection frame is drawn last so it sits on top of the fill and border.
              if (IsSelected) {
                context.DrawRectangle(SelectedBasePen, new Rectangle(SelectionLocation, SelectionSize));
              }
            }
        }
	
				#endregion
				
		}
		
		//矩形文字
		public class RectangularTextElement : RectangularElement
		{

				#region Attributes

        /// <summary>
        /// Defaults to FontStyle.Regular (zero), while the title defaults to Bold below.
        /// </summary>
        protected FontStyle _textFontStyle;

        /// <summary>
        /// Measured text extents from the last Paint. CalcMinSize and the Size getter read them, so
        /// the minimum size lags until the next paint.
        /// </summary>
        [NonSerialized]
        protected Size _titleSize = Size.Empty;
        [NonSerialized]
        protected Size _textSize = Size.Empty;
        /// <summary>
        /// The title is drawn 10 pixels in from Location on both axes, and the body text 10 in and
        /// 30 down, leaving room for a title line.
        /// </summary>
        [NonSerialized]
        protected readonly Size TitleDeltaPosition = new Size(10, 10);
        [NonSerialized]
        protected readonly Size TextDeltaPosition = new Size(10, 30);
        
        protected Color _titleFontColor = Color.Black;
        protected Color _textFontColor = Color.Black;
        protected string _title = string.Empty;
        protected string _text = string.Empty;
        protected FontStyle _titleFontStyle = FontStyle.Bold;

        /// <summary>
        /// Font sizes are in points and are used to build a new sans-serif Font on each Paint.
        /// </summary>
        protected float _titleFontSize = 8.5F;
        protected float _textFontSize = 8.5F;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color TitleFontColor
        {
            get {
                return _titleFontColor;
            }
            set {
                _titleFontColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("TitleFontColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int TitleFontColorValue
        {
            get
            {
                return this._titleFontColor.ToArgb();
            }
            set
            {
                _titleFontColor = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color TextFontColor
        {
            get {
                return _textFontColor;
            }
            set {
                _textFontColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("TextFontColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int TextFontColorValue
        {
            get
            {
                return this._textFontColor.ToArgb();
            }
            set
            {
                _textFontColor = Color.FromArgb(value);
            }
        }

        /// <summary>
        /// Title and Text edits obey IsReadOnly; the font and color properties do not.
        /// </summary>
        [System.ComponentModel.Category("Data")]
        public virtual string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (!_isReadOnly) {
                  _title = value;
                }
            }
        }

        /// <summary>
        /// The editor attribute gives the text a multi-line editor in a PropertyGrid.
        /// </summary>
        [System.ComponentModel.Category("Data")]
				[System.ComponentModel.EditorAttribute("System.ComponentModel.Design.MultilineStringEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (!_isReadOnly) {
                  _text = value;
                }
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public virtual FontStyle TitleFontStyle
        {
            get
            {
                return _titleFontStyle;
            }
            set
            {
                _titleFontStyle = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public virtual float TitleFontSize
        {
            get
            {
                return _titleFontSize;
            }
            set
            {
                _titleFontSize = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public virtual FontStyle TextFontStyle
        {
            get
            {
                return _textFontStyle;
            }
            set
            {
                _textFontStyle = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public virtual float TextFontSize
        {
            get
            {
                return _textFontSize;
            }
            set
            {
                _textFontSize = value;
            }
        }
				#endregion

				#region Methods
				
				public RectangularTextElement()
				{
						_name = "Rectangular Text";
				}

        /// <summary>
        /// Adds the larger offset to the larger measured extent on each axis. Before any paint both
        /// extents are 0, giving (10, 30); with title 80x14 and text 120x40 measured, the minimum
        /// is (130, 70).
        /// </summary>
        public Size CalcMinSize()
        {
            return new Size(Math.Max(_titleSize.Width, _textSize.Width) + Math.Max(this.TitleDeltaPosition.Width, this.TextDeltaPosition.Width),
                Math.Max(_titleSize.Height, _textSize.Height) + Math.Max(this.TitleDeltaPosition.Height, this.TextDeltaPosition.Height));
        }

				/// <summary>
				/// Both getter and setter raise each dimension to at least CalcMinSize, so a stored
				/// size smaller than the text is kept but reported enlarged.
				/// </summary>
				public override Size Size
        {
            get
            {
                Size baseSize = base.Size;
                Size minSize = this.CalcMinSize();
                if (baseSize.Width < minSize.Width) {
                    baseSize = new Size(minSize.Width, baseSize.Height);
                }
                if (baseSize.Height < minSize.Height) {
                    baseSize = new Size(baseSize.Width, minSize.Height);
                }
                return baseSize;
            }
            set
            {
                // Clamping happens before the base setter takes absolute values, so a negative
                // request such as width -50 is lifted to the minimum rather than flipped to 50.
                Size setSize = value;
                Size minSize = this.CalcMinSize();
                if (setSize.Width < minSize.Width) {
                    setSize = new Size(minSize.Width, setSize.Height);
                }
                if (setSize.Height < minSize.Height) {
                    setSize = new Size(setSize.Width, minSize.Height);
                }
                base.Size = setSize;
            }
        }

        /// <summary>
        /// Paints the box first, then title and text over it. The box uses Size, which is clamped
        /// with the sizes measured in the previous Paint, because the fields are reset and
        /// remeasured only after base.Paint returns.
        /// </summary>
        public override void Paint(Graphics context, Point offset)
        {
						base.Paint(context, offset);
						// Reset so that a title or text cleared since the last paint no longer
						// inflates CalcMinSize.
						_titleSize = Size.Empty;
            _textSize = Size.Empty;
            // Defaults to the body offset below the title; when there is no title the else branch
            // moves the text up to the title offset (10,10).
            Size textDeltaPosition = this.TextDeltaPosition;
						if (this.Title != null && this.Title != string.Empty) {
								Font titleFont = new Font(FontFamily.GenericSansSerif, TitleFontSize, TitleFontStyle);
                _titleSize = context.MeasureString(this.Title, titleFont).ToSize();
                Point titleLocation = Point.Add(Location, TitleDeltaPosition);
						    context.DrawString(this.Title, titleFont, new SolidBrush(TitleFontColor), titleLocation);
						} else {
								textDeltaPosition = TitleDeltaPosition;
						}
						if (this.Text != null && this.Text != string.Empty) {
                Font textFont = new Font(FontFamily.GenericSansSerif, TextFontSize, TextFontStyle);
                _textSize = context.MeasureString(this.Text, textFont).ToSize();
                // With a title, text at Location (50,40) is drawn at (60,70); without one it is
                // drawn at (60,50).
                Point textLocation = Point.Add(Location, textDeltaPosition);
                context.DrawString(this.Text, textFont, new SolidBrush(TextFontColor), textLocation);
						}
				}

				#endregion
				
		}

		//文字
		public class TextElement : DrawingElement
		{

				#region Attributes

        /// <summary>
        /// Size is whatever the last Paint measured, so a new TextElement has size 0 by 0 until it
        /// has been painted once.
        /// </summary>
        [NonSerialized]
        protected Size _textSize = Size.Empty;
        
        protected FontStyle _fontStyle;
        protected float _fontSize = 8.5F;
        protected Color _fontColor = Color.Black;
        protected string _text = "Text";

        #endregion

        #region Properties

        [System.ComponentModel.Category("Appearance")]
        public virtual FontStyle FontStyle
        {
            get
            {
                return _fontStyle;
            }
            set
            {
                _fontStyle = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public virtual float FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color FontColor
        {
            get {
                return _fontColor;
            }
            set {
                _fontColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("FontColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int FontColorValue
        {
            get
            {
                return this._fontColor.ToArgb();
            }
            set
            {
                _fontColor = Color.FromArgb(value);
            }
        }

        [System.ComponentModel.Category("Data")]
				[System.ComponentModel.EditorAttribute("System.ComponentModel.Design.MultilineStringEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (!_isReadOnly) {
                  _text = value;
                }
            }
        }

				/// <summary>
				/// Size is derived from the text, so resize handles should not be offered.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public override bool CanResize
				{
						get
						{
								return false;
						}
				}

				/// <summary>
				/// The getter returns the last measured text extent and the setter ignores the
				/// value, so layout code cannot resize the element.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public override Size Size
				{
						get
						{
								return _textSize;
						}
						set
						{
						}
				}
				
				#endregion

				#region Methods
				
				public TextElement()
				{
						_name = "Text";
				}

        /// <summary>
        /// Measures and draws the text at Location in one pass; empty or null text leaves _textSize
        /// at 0 by 0 and nothing is drawn, not even the selection frame.
        /// </summary>
        public override void Paint(Graphics context, Point offset)
				{
              this._textSize = Size.Empty;
              if (this.Text != null && this.Text != string.Empty) {
                  Font font = new Font(FontFamily.GenericSansSerif, FontSize, FontStyle);
                  // Storing the measurement here is what makes Size, HitTest and the selection
                  // frame follow the text.
                  _textSize = context.MeasureString(this.Text, font).ToSize();
                  context.DrawString(this.Text, font, new SolidBrush(FontColor), Location);
                  if (IsSelected) {
                      context.DrawRectangle(SelectedBasePen, new Rectangle(SelectionLocation, SelectionSize));                
                  }
              }
        }
				
				#endregion
				
		}
		
		//楕円
		public class ElipseElement : DrawingElement
		{

				#region Attributes

        /// <summary>
        /// Same default colors and ARGB serialization as RectangularElement.
        /// </summary>
        protected Color _borderColor = Color.DimGray;
        protected Color _contentColorBegin = Color.LightSteelBlue;
        protected Color _contentColorEnd = Color.White;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("BorderColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int BorderColorValue
        {
            get
            {
                return _borderColor.ToArgb();
            }
            set
            {
                _borderColor = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color ContentColorBegin
        {
            get {
                return _contentColorBegin;
            }
            set {
                _contentColorBegin = value;
            }
        }

			  [System.Xml.Serialization.XmlElement("ContentColorBegin")]
        [System.ComponentModel.Browsable(false)]
        public virtual int ContentColorBeginValue
        {
            get
            {
                return this._contentColorBegin.ToArgb();
            }
            set
            {
                _contentColorBegin = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color ContentColorEnd
        {
            get {
                return _contentColorEnd;
            }
            set {
                _contentColorEnd = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ContentColorEnd")]
        [System.ComponentModel.Browsable(false)]
        public virtual int ContentColorEndValue
        {
            get
            {
                return this._contentColorEnd.ToArgb();
            }
            set
            {
                _contentColorEnd = Color.FromArgb(value);
            }
        }

				#endregion

				#region Methods
				
				public ElipseElement()
				{
						_name = "Elipse";
				}

				/// <summary>
				/// Same absolute-value rule as RectangularElement: a negative drag size is stored
				/// as its magnitude and Location does not move.
				/// </summary>
				public override Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = new Size(Math.Abs(value.Width), Math.Abs(value.Height));
            }
        }

        /// <summary>
        /// The ellipse is inscribed in the Location/Size rectangle, while the selection frame stays
        /// rectangular around it.
        /// </summary>
        public override void Paint(Graphics context, Point offset)
				{
						if (Size.Width != 0 && Size.Height != 0) {
              Rectangle rectangle = new Rectangle(Location, Size);
              // Zero width or height is excluded first, as LinearGradientBrush needs a non-empty
              // rectangle.
              Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rectangle, _contentColorBegin, _contentColorEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
              context.FillEllipse(brush, rectangle);
              context.DrawEllipse(new Pen(_borderColor), rectangle);

              if (IsSelected) {
                context.DrawRectangle(SelectedBasePen, new Rectangle(SelectionLocation, SelectionSize));
              }
            }
        }
				
				#endregion
				
		}
		
		//楕円文字
		public class ElipseTextElement : ElipseElement
		{

				#region Attributes

        /// <summary>
        /// Padding added to the measured text extents when computing the minimum ellipse size.
        /// </summary>
        [NonSerialized]
        protected readonly Size MinDeltaPosition = new Size(10, 10);
        [NonSerialized]
        protected Size _titleSize = Size.Empty;
        [NonSerialized]
        protected Size _textSize = Size.Empty;
        /// <summary>
        /// Fonts are fixed at 10 points and are neither exposed as properties nor serialized, so
        /// every ellipse text looks the same.
        /// </summary>
        [NonSerialized]
        protected Font _titleFont = new Font(FontFamily.GenericSansSerif, 10.0F, FontStyle.Bold);
        [NonSerialized]
        protected Font _textFont = new Font(FontFamily.GenericSansSerif, 10.0F, FontStyle.Regular);
        
        protected Color _titleFontColor = Color.Black;
        protected Color _textFontColor = Color.Black;
        protected string _title = string.Empty;
        protected string _text = string.Empty;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color TitleFontColor
        {
            get {
                return _titleFontColor;
            }
            set {
                _titleFontColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("TitleFontColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int TitleFontColorValue
        {
            get
            {
                return this._titleFontColor.ToArgb();
            }
            set
            {
                _titleFontColor = Color.FromArgb(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Appearance")]
        public virtual Color TextFontColor
        {
            get {
                return _textFontColor;
            }
            set {
                _textFontColor = value;
            }
        }

        [System.Xml.Serialization.XmlElement("TextFontColor")]
        [System.ComponentModel.Browsable(false)]
        public virtual int TextFontColorValue
        {
            get
            {
                return this._textFontColor.ToArgb();
            }
            set
            {
                _textFontColor = Color.FromArgb(value);
            }
        }

        [System.ComponentModel.Category("Data")]
        public virtual string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (!_isReadOnly) {
                  _title = value;
                }
            }
        }

        [System.ComponentModel.Category("Data")]
				[System.ComponentModel.EditorAttribute("System.ComponentModel.Design.MultilineStringEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (!_isReadOnly) {
                  _text = value;
                }
            }
        }

				#endregion

				#region Methods
				
				public ElipseTextElement()
				{
						_name = "Elipse Text";
				}

        /// <summary>
        /// Larger of the two measured extents plus 10 on each axis: title 60x16 and text 90x14 give
        /// (100, 26). Both extents are 0 until the first Paint, giving (10, 10).
        /// </summary>
        public Size CalcMinSize()
        {
            return new Size(Math.Max(_titleSize.Width, _textSize.Width) + this.MinDeltaPosition.Width,
                Math.Max(_titleSize.Height, _textSize.Height) + this.MinDeltaPosition.Height);
        }

				/// <summary>
				/// As with RectangularTextElement, the reported and stored sizes are raised to the
				/// text minimum, with clamping done before the base takes absolute values.
				/// </summary>
				public override Size Size
        {
            get
            {
                Size baseSize = base.Size;
                Size minSize = this.CalcMinSize();
                if (baseSize.Width < minSize.Width) {
                    baseSize = new Size(minSize.Width, baseSize.Height);
                }
                if (baseSize.Height < minSize.Height) {
                    baseSize = new Size(baseSize.Width, minSize.Height);
                }
                return baseSize;
            }
            set
            {
                Size setSize = value;
                Size minSize = this.CalcMinSize();
                if (setSize.Width < minSize.Width) {
                    setSize = new Size(minSize.Width, setSize.Height);
                }
                if (setSize.Height < minSize.Height) {
                    setSize = new Size(setSize.Width, minSize.Height);
                }
                base.Size = setSize;
            }
        }

        /// <summary>
        /// Draws the ellipse first, then centres the title just above the middle and the text just
        /// below it. The ellipse is sized from the previous paint's measurements, since they are
        /// reset after base.Paint.
        /// </summary>
        public override void Paint(Graphics context, Point offset)
        {
						base.Paint(context, offset);
						_titleSize = Size.Empty;
            _textSize = Size.Empty;
            bool isAvailableTitle = false;
						if (this.Title != null && this.Title != string.Empty) {
                isAvailableTitle = true;
                _titleSize = context.MeasureString(this.Title, _titleFont).ToSize();
                // The title's bottom edge sits on Middle.Y: Middle (100,60) with a 40x16 title
                // gives (80,44).
                Point titleLocation = new Point(this.Middle.X - this._titleSize.Width / 2, this.Middle.Y - this._titleSize.Height);
						    context.DrawString(this.Title, _titleFont, new SolidBrush(TitleFontColor), titleLocation);
						}
						if (this.Text != null && this.Text != string.Empty) {
								_textSize = context.MeasureString(this.Text, _textFont).ToSize();
								// With a title, the text's top edge sits on Middle.Y: a 60x14 text
								// gives (70,60).
								Point textLocation = new Point(this.Middle.X - this._textSize.Width / 2, this.Middle.Y);
                // With no title the text is centred vertically as well: the same text goes to
                // (70,53).
                if (!isAvailableTitle) {
                    textLocation = new Point(this.Middle.X - this._textSize.Width / 2, this.Middle.Y - this._textSize.Height / 2);
                }
						    context.DrawString(this.Text, _textFont, new SolidBrush(TextFontColor), textLocation);
						}
				}

				#endregion
				
		}

		//画像
		 public class ImageElement : DrawingElement
		 {

		        #region Attributes

            /// <summary>
            /// One dictionary shared by all image elements and not saved with the diagram; read it
            /// through ImageContainer, which creates it on first use, because the field itself can
            /// still be null.
            /// </summary>
            [NonSerialized]
            public static Dictionary<string, Image> _imageContainer;

            /// <summary>
            /// The bitmap is not serialized (the Image property is XmlIgnore), so a loaded plain
            /// ImageElement has no image until one is assigned again.
            /// </summary>
            [NonSerialized]
            protected Image _image;

        #endregion

        #region Properties

        /// <summary>
        /// Lazily created and never cleared here; StaticImageElement looks images up in it by a
        /// name such as "Flag.png".
        /// </summary>
        public static Dictionary<string, Image> ImageContainer
        {
            get {
                if (_imageContainer == null) {
                    _imageContainer = new Dictionary<string, Image>();
                }
                return _imageContainer;
            }
        }

        public ImageElement() { }

        /// <summary>
        /// Goes through the Image setter, so the element's stored size is also set from the image.
        /// </summary>
        public ImageElement(Image image)
        {
            this.Image = image;
        }

        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
				public virtual Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // Under IsReadOnly the assignment is dropped and the previous image stays.
                if (!_isReadOnly) {
                    _image = value;
                    if (_image != null) {
                        // Keeps the stored base size in step with the image; this class's Size
                        // getter reads the image directly anyway, and this write is skipped while
                        // locked.
                        base.Size = _image.Size;
                    }
                }
            }
        }

				/// <summary>
				/// Size always comes from the image, so resizing is not offered.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public override bool CanResize
				{
						get
						{
								return false;
						}
				}

				/// <summary>
				/// With no image the size is 0 by 0, which makes Paint draw nothing; the setter
				/// ignores all writes.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public override Size Size
				{
						get
						{
								if (_image != null) {
									return _image.Size;
								}
								return Size.Empty;
						}
						set
						{
						}
				}
				#endregion

				#region Methods
				
				/// <summary>
				/// Nothing is drawn, not even the selection frame, while there is no image or the
				/// image is 0 by 0.
				/// </summary>
				public override void Paint(Graphics context, Point offset)
				{
              if (Size != Size.Empty) {
                  // Draws the image at its native pixel size, clipped to a rectangle of that same
                  // size.
                  context.DrawImageUnscaledAndClipped(_image, new Rectangle(Location, Size));
                  if (IsSelected) {
                      context.DrawRectangle(SelectedBasePen, new Rectangle(SelectionLocation, SelectionSize));                
                  }
              }
        }
				
				#endregion
				
		}
		
		/// <summary>
		/// Image element whose picture is chosen from ImageContainer by an enum value instead of
		/// being assigned directly.
		/// </summary>
		public class StaticImageElement : ImageElement
		{

				#region Attributes
				
				/// <summary>
				/// Each value's name plus ".png" is the key looked up in ImageContainer.
				/// </summary>
				public enum ImageType
				{
		        Check,
		        Cross,
		        Flag,
		        Flash,
		        Forbidden,
		        Information,
		        LogicAnd,
		        LogicOr,
		        LogicNot,
		        Warning
		    }
				
        /// <summary>
        /// Defaults to LogicAnd, matching the image the constructor tries to load.
        /// </summary>
        [NonSerialized]
        protected ImageType _type = ImageType.LogicAnd;

				#endregion

        #region Properties

        /// <summary>
        /// Type has a public getter and setter, so XmlSerializer writes it; on load the setter runs
        /// again and fetches the image from the shared dictionary.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
				public ImageType Type
				{
						get
						{
								return this._type;
						}
						set
						{
								if (!_isReadOnly) {
										_type = value;
										// For example, Warning becomes the key "Warning.png".
										string fileName = _type.ToString() + ".png";
										// If the key is missing, _type still changes but the
										// previous image (possibly none) stays, so Type and the
										// displayed picture can differ.
										if (ImageElement.ImageContainer.ContainsKey(fileName)) {
												Image = ImageElement.ImageContainer[fileName];
										}
								}
						}
				}

				#endregion
				
				#region Methods
				
				/// <summary>
				/// The default image is fetched only if ImageContainer already holds "LogicAnd.png"
				/// when the constructor runs; otherwise the element starts with no image and paints
				/// nothing.
				/// </summary>
				public StaticImageElement()
				{
						_name = "Image";
						string fileName = ImageType.LogicAnd.ToString() + ".png";
						if (ImageElement.ImageContainer.ContainsKey(fileName)) {
								base.Image = ImageElement.ImageContainer[fileName];
						}
				}
				
				#endregion
				
		}

    #endregion

}

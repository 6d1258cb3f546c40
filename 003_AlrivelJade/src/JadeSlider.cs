/*
 * A two-state switch control whose thumb takes a fraction of the width and sits at the left end
 * for Off or the right end for On. A click toggles the value. A drag moves the thumb, and
 * releasing it snaps the thumb to the nearer end. Every value change first raises PropertyNotify,
 * whose handlers may cancel it, and then raises PropertyChanged for the value and its two boolean
 * views. Painting, and the hover, press, focus and disabled looks, go through a renderer whose
 * state flags the event handlers add and remove. Reset/ShouldSerialize pairs compare against the
 * renderer's color table, so the designer stores only changed values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
namespace Alrivel.Jade
{
	public class JadeSlider : Control, ISupportInitialize, INotifyPropertyChanged, IPropertyNotifyable
	{
		/// <summary>
		/// The SliderSizeFactor setter clamps into [0.1, 0.9]; for example 1.5 becomes 0.9 and 0.05
		/// becomes 0.1.
		/// </summary>
		private const double MinSliderSizeFactor = 0.1;

		private const double MaxSliderSizeFactor = 0.9;

		private const double DefaultSliderSizeFactor = 0.4;

		/// <summary>
		/// Parent whose EnabledChanged is subscribed, kept so the handler can be detached when the
		/// control moves to another parent.
		/// </summary>
		private Control _lastParentControl;

		private double sliderSizeFactor = DefaultSliderSizeFactor;

		private SingleColor _foreColorStyle;

		private SingleColor _backColorStyle;

		private SingleColor _borderColorStyle;

		private GradientColor _onStateColor;

		private GradientColor _offStateColor;

		private SliderValueKind sliderValue;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised before SliderValue changes, carrying the old and new values; a handler can set
		/// Cancel to keep the old value.
		/// </summary>
		public event Alrivel.Menhir.Base.PropertyNotifyEventHandler PropertyNotify;

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor BackColorStyle
		{
			get
			{
				return _backColorStyle;
			}
			set
			{
				_backColorStyle = value;
				Invalidate();
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor ForeColorStyle
		{
			get
			{
				return _foreColorStyle;
			}
			set
			{
				_foreColorStyle = value;
				Invalidate();
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor BorderColorStyle
		{
			get
			{
				return _borderColorStyle;
			}
			set
			{
				_borderColorStyle = value;
				Invalidate();
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GradientColor OnStateColor
		{
			get
			{
				return _onStateColor;
			}
			set
			{
				_onStateColor = value;
				Invalidate();
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GradientColor OffStateColor
		{
			get
			{
				return _offStateColor;
			}
			set
			{
				_offStateColor = value;
				Invalidate();
			}
		}

		[Category("Jade")]
		[Localizable(true)]
		public string OnStateText
		{
			get;
			set;
		}

		[Category("Jade")]
		[Localizable(true)]
		public string OffStateText
		{
			get;
			set;
		}

		[Category("Jade")]
		public SliderValueKind SliderValue
		{
			get
			{
				return sliderValue;
			}
			// Assignments are ignored while a drag is in progress, so the thumb is not moved away
			// from under the pointer.
			set
			{
				if (!Sliding)
				{
					// PropertyNotify is raised only for a real change. If it is cancelled, the
					// field keeps its old value. The two boolean views are derived from this
					// value, so they are reported too.
					if (sliderValue != value && OnPropertyNotify("SliderValue", sliderValue, value))
					{
						sliderValue = value;
						OnPropertyChanged("SliderValue");
						OnPropertyChanged("SliderValueOn");
						OnPropertyChanged("SliderValueOff");
					}
					// Runs even when the value is unchanged or vetoed, so a drag that ends in the
					// same state still returns the thumb to its end.
					SetSnapSliderLocation();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Inset applied on all four sides of the thumb rectangle in SilderRect; it is not clamped.
		/// </summary>
		[Category("Jade")]
		public float ButtonGap
		{
			get;
			set;
		}

		[Browsable(false)]
		public bool SliderValueOn
		{
			get
			{
				return SliderValue == SliderValueKind.On;
			}
			set
			{
				// Routed through SliderValue so the veto and change notifications apply.
				SliderValue = (value ? SliderValueKind.On : SliderValueKind.Off);
			}
		}

		[Browsable(false)]
		public bool SliderValueOff
		{
			get
			{
				return SliderValue == SliderValueKind.Off;
			}
			set
			{
				SliderValue = (value ? SliderValueKind.Off : SliderValueKind.On);
			}
		}

		[Category("Jade")]
		public double SliderSizeFactor
		{
			get
			{
				return sliderSizeFactor;
			}
			set
			{
				// PropertyChanged is raised only when the clamped value differs, but the control
				// always repaints.
				double num = Math.Max(Math.Min(value, MaxSliderSizeFactor), MinSliderSizeFactor);
				if (sliderSizeFactor != num)
				{
					sliderSizeFactor = num;
					OnPropertyChanged("SliderSizeFactor");
				}
				Invalidate();
			}
		}

		public bool ReadOnly
		{
			get;
			set;
		}

		[Category("Jade")]
		[Localizable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public JadeSliderRenderer Renderer
		{
			get;
			set;
		}

		/// <summary>
		/// True from a mouse down on the thumb until the next mouse up.
		/// </summary>
		private bool Sliding
		{
			get;
			set;
		}

		/// <summary>
		/// Distance from the thumb's left edge to the pointer at mouse down, so a drag keeps the
		/// grab point under the cursor.
		/// </summary>
		private int LastSliderLocationX
		{
			get;
			set;
		}

		private Point SilderLocation
		{
			get;
			set;
		}

		private Size SliderSize
		{
			get
			{
				// Width is the control width times the factor, truncated; for example 100 px × 0.4
				// gives 40. Height is the full control height.
				return new Size((int)((double)base.Width * SliderSizeFactor), base.Height);
			}
		}

		private RectangleF SilderRect
		{
			get
			{
				// Example: location (60,0), size 40×22 and gap 2 give (62, 2, 36, 18).
				return new RectangleF((float)SilderLocation.X + ButtonGap, (float)SilderLocation.Y + ButtonGap, (float)SliderSize.Width - ButtonGap * 2f, (float)SliderSize.Height - ButtonGap * 2f);
			}
		}

		protected bool HasRenderer
		{
			get
			{
				return Renderer != null && Renderer.Enabled;
			}
		}

		protected bool CanUseRenderer
		{
			get
			{
				// Painting is skipped for a zero-sized control as well as when no enabled renderer
				// exists.
				return HasRenderer && base.Size != Size.Empty;
			}
		}

		/// <summary>
		/// The renderer is created first because every Reset method reads its ColorTable.
		/// ResetSliderValue assigns Off, which already matches the field, so it raises no
		/// notification and only snaps the thumb.
		/// </summary>
		public JadeSlider()
		{
			Renderer = new JadeSliderRenderer();
			base.DoubleBuffered = true;
			ResetBorderColorStyle();
			ResetForeColorStyle();
			ResetBackColorStyle();
			ResetOnStateColor();
			ResetOffStateColor();
			ResetOnStateText();
			ResetOffStateText();
			ResetSliderValue();
		}

		public void BeginInit()
		{
		}

		/// <summary>
		/// Snaps the thumb after designer initialization, once the final size and value are both
		/// set.
		/// </summary>
		public void EndInit()
		{
			SetSnapSliderLocation();
		}

		private void SetSnapSliderLocation()
		{
			if (SliderValue == SliderValueKind.On)
			{
				// Thumb flush right; for example width 100 and thumb 40 give x = 60.
				SilderLocation = new Point(base.Width - SliderSize.Width, 0);
			}
			else
			{
				SilderLocation = Point.Empty;
			}
		}

		/// <summary>
		/// Keeps the thumb at its end when the width changes.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			SetSnapSliderLocation();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (CanUseRenderer)
			{
				Rectangle r = new Rectangle(Point.Empty, base.Size);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// The state's gradient is evaluated twice, with true and with false, to get the
				// two colors for the thumb. The thumb is drawn first, then the text, then the
				// border on top.
				GradientColor stateColor = (SliderValue == SliderValueKind.On) ? OnStateColor : OffStateColor;
				Color stateColor2 = Renderer.EvaluateColorByRenderState(stateColor, true);
				Color stateColor3 = Renderer.EvaluateColorByRenderState(stateColor, false);
				Renderer.DrawSilder(e.Graphics, SilderRect, stateColor2, stateColor3);
				// Off falls back to the control's Text when OffStateText is null; OnStateText is
				// used as it is.
				string text = (SliderValue != SliderValueKind.On) ? (OffStateText ?? base.Text) : OnStateText;
				Color stateColor4 = Renderer.EvaluateColorByRenderState(ForeColorStyle);
				Renderer.DrawText(e.Graphics, SilderRect, base.Font, stateColor4, text, base.AutoSize);
				Color stateColor5 = Renderer.EvaluateColorByRenderState(BorderColorStyle);
				Renderer.DrawBorder(e.Graphics, r, stateColor5);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			if (CanUseRenderer)
			{
				Rectangle r = new Rectangle(Point.Empty, base.Size);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				Color backColor = JadeRenderer.EvaluateGroundingColor(base.BackColor, base.Parent);
				Color stateColor = Renderer.EvaluateColorByRenderState(BackColorStyle);
				Renderer.DrawBackground(e.Graphics, r, backColor, stateColor);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!ReadOnly)
			{
				// The grab offset is recorded on any press, but a drag starts only when the point
				// is inside the inset thumb rectangle and the control is enabled and visible. The
				// pushed look is added either way.
				LastSliderLocationX = e.Location.X - SilderLocation.X;
				Sliding = (base.Enabled && base.Visible && SilderRect.Contains(e.Location));
				if (HasRenderer)
				{
					Renderer.AddRenderState(JadeRenderState.Pushed);
					Invalidate();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!ReadOnly)
			{
				if (Sliding)
				{
					// Sliding must be cleared before the assignment, otherwise the SliderValue
					// setter would ignore it.
					Sliding = false;
					int x = SilderLocation.X;
					// Off when the free space to the right is larger than the left offset,
					// otherwise On. With width 100 and thumb 40, x = 25 leaves 35 on the right and
					// gives Off; x = 30 leaves 30, a tie, and gives On.
					SliderValue = ((base.Width - (SilderLocation.X + SliderSize.Width) > x) ? SliderValueKind.Off : SliderValueKind.On);
				}
				if (HasRenderer)
				{
					Renderer.RemoveRenderState(JadeRenderState.Pushed);
					Invalidate();
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Sliding)
			{
				// New left edge is the pointer minus the grab offset, clamped to [0, Width − thumb
				// width]. With width 100 and thumb 40, pointer 90 and offset 10 give 80, which is
				// clamped to 60.
				int num = e.Location.X - LastSliderLocationX;
				num = Math.Max(Math.Min(num, base.Width - SliderSize.Width), 0);
				SilderLocation = new Point(num, 0);
				Invalidate();
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (!ReadOnly)
			{
				// Toggles through the setter, so PropertyNotify can veto it and the thumb
				// re-snaps.
				SliderValue = ((SliderValue != SliderValueKind.On) ? SliderValueKind.On : SliderValueKind.Off);
				Invalidate();
			}
		}

		/// <summary>
		/// Returns false only if a handler set Cancel; with no subscribers the change always
		/// proceeds.
		/// </summary>
		protected virtual bool OnPropertyNotify(string propertyName, object oldValue, object newValue)
		{
			PropertyNotifyCancelEventArgs e = new PropertyNotifyCancelEventArgs(propertyName, oldValue, newValue);
			this.PropertyNotify?.Invoke(this, e);
			return !e.Cancel;
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			OnPropertyChanged("Visible");
		}

		/// <summary>
		/// Reports Enabled to listeners and switches the renderer's Disabled look to match.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			OnPropertyChanged("Enabled");
			if (HasRenderer)
			{
				if (base.Enabled)
				{
					Renderer.RemoveRenderState(JadeRenderState.Disabled);
				}
				else
				{
					Renderer.AddRenderState(JadeRenderState.Disabled);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Moves the EnabledChanged subscription from the previous parent to the new one, so a
		/// parent enable change repaints this control; this happens only while the renderer is
		/// usable.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (CanUseRenderer)
			{
				if (_lastParentControl != null)
				{
					_lastParentControl.EnabledChanged -= Parent_EnabledChanged;
				}
				_lastParentControl = base.Parent;
				if (_lastParentControl != null)
				{
					_lastParentControl.EnabledChanged += Parent_EnabledChanged;
				}
			}
		}

		private void Parent_EnabledChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (HasRenderer)
			{
				Renderer.AddRenderState(JadeRenderState.Hovered);
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (HasRenderer)
			{
				Renderer.RemoveRenderState(JadeRenderState.Hovered);
				Invalidate();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (HasRenderer)
			{
				Renderer.AddRenderState(JadeRenderState.Selected);
				Invalidate();
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if (HasRenderer)
			{
				Renderer.RemoveRenderState(JadeRenderState.Selected);
				Invalidate();
			}
		}

		/// <summary>
		/// Default comes from the renderer's color table; ShouldSerialize reports a change only
		/// when the value differs from that entry.
		/// </summary>
		public void ResetBackColorStyle()
		{
			BackColorStyle = Renderer.ColorTable.SliderBackground;
		}

		public bool ShouldSerializeBackColorStyle()
		{
			return BackColorStyle != Renderer.ColorTable.SliderBackground;
		}

		public void ResetForeColorStyle()
		{
			ForeColorStyle = Renderer.ColorTable.SliderText;
		}

		public bool ShouldSerializeForeColorStyle()
		{
			return ForeColorStyle != Renderer.ColorTable.SliderText;
		}

		public void ResetBorderColorStyle()
		{
			BorderColorStyle = Renderer.ColorTable.SliderBorder;
		}

		public bool ShouldSerializeBorderColorStyle()
		{
			return BorderColorStyle != Renderer.ColorTable.SliderBorder;
		}

		public void ResetOnStateColor()
		{
			OnStateColor = Renderer.ColorTable.SliderOnState;
		}

		public bool ShouldSerializeOnStateColor()
		{
			return OnStateColor != Renderer.ColorTable.SliderOnState;
		}

		public void ResetOffStateColor()
		{
			OffStateColor = Renderer.ColorTable.SliderOffState;
		}

		public bool ShouldSerializeOffStateColor()
		{
			return OffStateColor != Renderer.ColorTable.SliderOffState;
		}

		/// <summary>
		/// Default text is the enum member's name.
		/// </summary>
		public void ResetOnStateText()
		{
			OnStateText = SliderValueKind.On.ToString();
		}

		public bool ShouldSerializeOnStateText()
		{
			return OnStateText != SliderValueKind.On.ToString();
		}

		public void ResetOffStateText()
		{
			OffStateText = SliderValueKind.Off.ToString();
		}

		public bool ShouldSerializeOffStateText()
		{
			return OffStateText != SliderValueKind.Off.ToString();
		}

		public void ResetSliderValue()
		{
			SliderValue = SliderValueKind.Off;
		}

		public bool ShouldSerializeSliderValue()
		{
			return SliderValue != SliderValueKind.Off;
		}

		public void ResetButtonGap()
		{
			ButtonGap = 0f;
		}

		public bool ShouldSerializeButtonGap()
		{
			return ButtonGap != 0f;
		}

		public void ResetSliderSizeFactor()
		{
			SliderSizeFactor = DefaultSliderSizeFactor;
		}

		public bool ShouldSerializeSliderSizeFactor()
		{
			return SliderSizeFactor != DefaultSliderSizeFactor;
		}

		public void ResetReadOnly()
		{
			ReadOnly = false;
		}

		/// <summary>
		/// Stored only when true, since false is the default.
		/// </summary>
		public bool ShouldSerializeReadOnly()
		{
			return ReadOnly;
		}

		/// <summary>
		/// Names passed as propertyName in PropertyChanged and PropertyNotify.
		/// </summary>
		public static class Properties
		{
			public const string BackColorStyle = "BackColorStyle";

			public const string ForeColorStyle = "ForeColorStyle";

			public const string BorderColorStyle = "BorderColorStyle";

			public const string OnStateColor = "OnStateColor";

			public const string OffStateColor = "OffStateColor";

			public const string OnStateText = "OnStateText";

			public const string OffStateText = "OffStateText";

			public const string SliderValue = "SliderValue";

			public const string SliderValueOn = "SliderValueOn";

			public const string SliderValueOff = "SliderValueOff";

			public const string SliderSizeFactor = "SliderSizeFactor";
		}

		/// <summary>
		/// Off is the first member, so it is the default value of a new field.
		/// </summary>
		public enum SliderValueKind
		{
			Off,
			On
		}
	}
}

/*
 * A tool strip item that hosts a JadeSlider so the switch can sit in tool strips, menu strips and
 * context menus. The item holds no state of its own: each Jade property and each
 * Reset/ShouldSerialize pair forwards to the hosted slider. When the host subscribes to the
 * control's events, the item also attaches to the slider's PropertyChanged and PropertyNotify and
 * re-raises them with itself as sender. Because the same args object is passed on, a Cancel set by
 * the item's subscribers reaches the slider's veto check.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Alrivel.Menhir.Base;
namespace Alrivel.Jade
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip)]
	public class JadeToolStripSlider : ToolStripControlHost, INotifyPropertyChanged, IPropertyNotifyable
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public event Alrivel.Menhir.Base.PropertyNotifyEventHandler PropertyNotify;

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor BackColorStyle
		{
			get
			{
				return SliderControl.BackColorStyle;
			}
			set
			{
				SliderControl.BackColorStyle = value;
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor ForeColorStyle
		{
			get
			{
				return SliderControl.ForeColorStyle;
			}
			set
			{
				SliderControl.ForeColorStyle = value;
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SingleColor BorderColorStyle
		{
			get
			{
				return SliderControl.BorderColorStyle;
			}
			set
			{
				SliderControl.BorderColorStyle = value;
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GradientColor OnStateColor
		{
			get
			{
				return SliderControl.OnStateColor;
			}
			set
			{
				SliderControl.OnStateColor = value;
			}
		}

		[Category("Jade")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GradientColor OffStateColor
		{
			get
			{
				return SliderControl.OffStateColor;
			}
			set
			{
				SliderControl.OffStateColor = value;
			}
		}

		[Category("Jade")]
		[Localizable(true)]
		public string OnStateText
		{
			get
			{
				return SliderControl.OnStateText;
			}
			set
			{
				SliderControl.OnStateText = value;
			}
		}

		[Category("Jade")]
		[Localizable(true)]
		public string OffStateText
		{
			get
			{
				return SliderControl.OffStateText;
			}
			set
			{
				SliderControl.OffStateText = value;
			}
		}

		[Category("Jade")]
		public JadeSlider.SliderValueKind SliderValue
		{
			get
			{
				return SliderControl.SliderValue;
			}
			// Forwarded as is, so it is ignored while the hosted slider is being dragged.
			set
			{
				SliderControl.SliderValue = value;
			}
		}

		[Browsable(false)]
		public bool SliderValueOn
		{
			get
			{
				return SliderControl.SliderValueOn;
			}
			set
			{
				SliderControl.SliderValueOn = value;
			}
		}

		[Browsable(false)]
		public bool SliderValueOff
		{
			get
			{
				return SliderControl.SliderValueOff;
			}
			set
			{
				SliderControl.SliderValueOff = value;
			}
		}

		[Category("Jade")]
		public double SliderSizeFactor
		{
			get
			{
				return SliderControl.SliderSizeFactor;
			}
			set
			{
				SliderControl.SliderSizeFactor = value;
			}
		}

		/// <summary>
		/// Matches the size given to the hosted slider in CreateControlInstance.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(60, 22);
			}
		}

		/// <summary>
		/// The hosted control is fixed by the constructor's base call to the JadeSlider from
		/// CreateControlInstance, so the cast holds.
		/// </summary>
		private JadeSlider SliderControl
		{
			get
			{
				return (JadeSlider)base.Control;
			}
		}

		public JadeToolStripSlider()
			: base(CreateControlInstance())
		{
			// Copies the item's BackColor into the slider once, at construction.
			SliderControl.BackColor = base.BackColor;
		}

		public JadeToolStripSlider(string name)
			: this()
		{
			base.Name = name;
		}

		private static Control CreateControlInstance()
		{
			// Built before the item exists because the base constructor needs the control
			// instance.
			return new JadeSlider
			{
				Size = new Size(60, 22),
				Margin = new Padding(3, 1, 3, 2)
			};
		}

		protected override void OnSubscribeControlEvents(Control control)
		{
			// Any other control type skips the Jade events but still gets the base subscriptions.
			JadeSlider jadeSlider = control as JadeSlider;
			if (jadeSlider != null)
			{
				jadeSlider.PropertyChanged += HandlePropertyChanged;
				jadeSlider.PropertyNotify += HandlePropertyNotify;
			}
			base.OnSubscribeControlEvents(control);
		}

		/// <summary>
		/// Mirrors OnSubscribeControlEvents so that handlers are not left attached to a control the
		/// item no longer hosts.
		/// </summary>
		protected override void OnUnsubscribeControlEvents(Control control)
		{
			JadeSlider jadeSlider = control as JadeSlider;
			if (jadeSlider != null)
			{
				jadeSlider.PropertyChanged -= HandlePropertyChanged;
				jadeSlider.PropertyNotify -= HandlePropertyNotify;
			}
			base.OnUnsubscribeControlEvents(control);
		}

		private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Passes the slider's event args on unchanged, so listeners see the slider's property
			// names.
			OnPropertyChanged(e);
		}

		private void HandlePropertyNotify(object sender, PropertyNotifyCancelEventArgs e)
		{
			// The same args instance is handed on, so Cancel set by this item's subscribers is
			// what the slider reads when it decides whether to apply the change.
			OnPropertyNotify(e);
		}

		protected virtual void OnPropertyNotify(PropertyNotifyCancelEventArgs e)
		{
			this.PropertyNotify?.Invoke(this, e);
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, e);
		}

		/// <summary>
		/// These pairs let the designer reset and persist the item's properties with the same
		/// defaults the slider uses.
		/// </summary>
		public void ResetBackColorStyle()
		{
			SliderControl.ResetBackColorStyle();
		}

		public bool ShouldSerializeBackColorStyle()
		{
			return SliderControl.ShouldSerializeBackColorStyle();
		}

		public void ResetForeColorStyle()
		{
			SliderControl.ResetForeColorStyle();
		}

		public bool ShouldSerializeForeColorStyle()
		{
			return SliderControl.ShouldSerializeForeColorStyle();
		}

		public void ResetBorderColorStyle()
		{
			SliderControl.ResetBorderColorStyle();
		}

		public bool ShouldSerializeBorderColorStyle()
		{
			return SliderControl.ShouldSerializeBorderColorStyle();
		}

		public void ResetOnStateColor()
		{
			SliderControl.ResetOnStateColor();
		}

		public bool ShouldSerializeOnStateColor()
		{
			return SliderControl.ShouldSerializeOnStateColor();
		}

		public void ResetOffStateColor()
		{
			SliderControl.ResetOffStateColor();
		}

		public bool ShouldSerializeOffStateColor()
		{
			return SliderControl.ShouldSerializeOffStateColor();
		}

		public void ResetOnStateText()
		{
			SliderControl.ResetOnStateText();
		}

		public bool ShouldSerializeOnStateText()
		{
			return SliderControl.ShouldSerializeOnStateText();
		}

		public void ResetOffStateText()
		{
			SliderControl.ResetOffStateText();
		}

		public bool ShouldSerializeOffStateText()
		{
			return SliderControl.ShouldSerializeOffStateText();
		}

		public void ResetSliderValue()
		{
			SliderControl.ResetSliderValue();
		}

		public bool ShouldSerializeSliderValue()
		{
			return SliderControl.ShouldSerializeSliderValue();
		}

		public void ResetSliderSizeFactor()
		{
			SliderControl.ResetSliderSizeFactor();
		}

		public bool ShouldSerializeSliderSizeFactor()
		{
			return SliderControl.ShouldSerializeSliderSizeFactor();
		}
	}
}

/*
 * A TextBox that takes its starting colors from its renderer's color table. After base handling of
 * Enabled, Text and Visible changes, it raises PropertyChanged with the property's name so bound
 * code can react.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
	public class JadeTextBox : TextBox, IBindingPropertyChanged
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Localizable(false)]
		[Category("Jade")]
		public JadeTextBoxRenderer Renderer { get; set; }

		public JadeTextBox()
		{
			Renderer = new JadeTextBoxRenderer();
			ResetColors();
		}

		protected bool HasRenderer
		{
			get { return Renderer != null && Renderer.Enabled; }
		}

		protected bool CanUseRenderer
		{
			get { return HasRenderer && Size != Size.Empty; }
		}

		public void ResetColors()
		{
			// The colors are copied once. Later changes to the table apply only when ResetColors
			// is called again.
			BackColor = Renderer.ColorTable.TextBoxBackground.NormalStart;
			ForeColor = Renderer.ColorTable.TextBoxText.Normal;
		}

		/// <summary>
		/// PropertyChanged is null when nothing subscribed, so the event is raised only when a
		/// handler exists.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			OnPropertyChanged("Enabled");
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			OnPropertyChanged("Text");
		}

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			OnPropertyChanged("Visible");
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}

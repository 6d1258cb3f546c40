/*
 * A TabPage whose colors come from its renderer's color table while that renderer exists and is
 * enabled. In that state the color getters return table values, assignments are ignored, and
 * serialization is skipped. Without an enabled renderer, plain TabPage behavior applies.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	public class JadeTabPage : TabPage
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Localizable(false)]
		public JadeTabControlRenderer Renderer { get; set; }

		protected bool HasRenderer
		{
			get { return (Renderer != null && Renderer.Enabled); }
		}

		public JadeTabPage()
		{
			Renderer = new JadeTabControlRenderer();
			ResetColors();
		}

		public void ResetColors()
		{
			if (!HasRenderer)
			{
				return;
			}
			// Turning off visual-style background lets the back color be painted.
			UseVisualStyleBackColor = false;
			BackColor = Renderer.ColorTable.TabPageBackground.NormalStart;
			ForeColor = Renderer.ColorTable.TabPageText.Normal;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override Color BackColor
		{
			get
			{
				return HasRenderer ? Renderer.ColorTable.TabPageBackground.NormalStart : base.BackColor;
			}
			set
			{
				// With an enabled renderer, the assignment is dropped, and the getter keeps
				// reporting the table color.
				if (!HasRenderer)
				{
					base.BackColor = value;
				}
			}
		}

		public override void ResetBackColor()
		{
			if (HasRenderer)
			{
				// This goes through the setter, which ignores it while the renderer is enabled, so
				// the table color stays in effect through the getter.
				BackColor = Renderer.ColorTable.TabPageBackground.NormalStart;
			}
			else
			{
				base.ResetBackColor();
			}
		}

		public bool ShouldSerializeBackColor()
		{
			// With an enabled renderer, the getter returns exactly the table color, so this is
			// false and the designer writes nothing.
			return (!HasRenderer || BackColor != Renderer.ColorTable.TabPageBackground.NormalStart);
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override Color ForeColor
		{
			get
			{
				return HasRenderer ? Renderer.ColorTable.TabPageText.Normal : base.ForeColor;
			}
			set
			{
				if (!HasRenderer)
				{
					base.ForeColor = value;
				}
			}
		}

		public override void ResetForeColor()
		{
			if (HasRenderer)
			{
				ForeColor = Renderer.ColorTable.TabPageText.Normal;
			}
			else
			{
				base.ResetForeColor();
			}
		}

		public bool ShouldSerializeForeColor()
		{
			return (!HasRenderer || ForeColor != Renderer.ColorTable.TabPageText.Normal);
		}
	}
}

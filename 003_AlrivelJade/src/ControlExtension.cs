using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade
{
	/// <summary>
	/// Extension methods for <see cref="Control"/>.
	/// </summary>
	public static class ControlExtension
	{
		/// <summary>
		/// Get top parent form of the specified <paramref name="control"/>.
		/// </summary>
		/// <param name="control">Child control.</param>
		/// <returns>Parent form. null if not found.</returns>
		public static Form GetTopForm( this Control control )
		{
			// Walks up through Parent, so a control that is itself a Form returns itself.
			for ( Control current = control; current != null; current = current.Parent )
			{
				if ( current as Form != null )
				{
					return (Form)current;
				}
			}

			return null;
		}

		/// <summary>
		/// Set ContainerControl to use a fixed AutoScaleDimensions on itself
		/// for auto-scaling if Font changes.
		/// This turns AutoSizeDimension to gloabl cofiguration of AutoScaleMode controlls.
		/// I.e. if a control uses AutoScaleMode = True (default is true), it using
		/// the AutoScaleDimensions passed to this container.
		/// If the container uses AutoScaleMode = Font, all controls use this
		/// dimensions as scaling factor, even if the control set
		/// use AutoScaleMode = True.
		/// If control set use AutoScaleMode = Dpi, containter's dimensions is
		/// replaced by CurrentAutoScaleDimensions.
		/// </summary>
		/// <param name="control">Dynamically determined container.</param>
		/// <returns></returns>
		public static Control PrepareScaling( this Control control )
		{
			control.SuspendLayout();

			var ctrlToScale = control as ContainerControl;
			if ( ctrlToScale != null )
			{
				// With Inherit mode these fixed dimensions are used as the scaling base for
				// children set to inherit.
				ctrlToScale.AutoScaleDimensions = new SizeF( 6F, 13F );
				ctrlToScale.AutoScaleMode = AutoScaleMode.Inherit;
			}

			// Layout is resumed only after both settings are applied, so no layout pass runs with
			// half the configuration.
			control.ResumeLayout();

			return control;
		}
	}
}

/*
 * Replaces the grid's default background painting with a gradient fill and border drawn by its
 * renderer, and raises PropertyChanged when Enabled, Text, Visible or DataSource change. The
 * constructor builds the renderer before resetting the color styles, because both resets read
 * their defaults from the renderer's color table.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alrivel.Jade
{
    /// <summary>
    /// JadeDataGridView is an enhanced DataGridView.
    /// </summary>
    public class JadeDataGridView : DataGridView, Alrivel.Menhir.Binding.IBindingPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public JadeDataGridView()
        {
            // Must run before the reset calls below, which read Renderer.ColorTable; with Renderer
            // still null they would throw.
            this.Renderer = new JadeDataGridViewRenderer();
            this.ResetBackColorStyle();
            this.ResetBorderColorStyle();
            this.DoubleBuffered = true;
        }

        [Category("Jade"), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeDataGridViewRenderer Renderer { get; set; }

        #region Background

        [Category("Jade"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor BackColorStyle { get; set; }

        public void ResetBackColorStyle()
        {
            this.BackColorStyle = this.Renderer.ColorTable.DataGridViewBackground;
        }

        /// <summary>
        /// Lets the designer write BackColorStyle only when it differs from the color-table
        /// default; ShouldSerializeBorderColorStyle follows the same rule.
        /// </summary>
        public bool ShouldSerializeBackColorStyle()
        {
            return this.BackColorStyle != this.Renderer.ColorTable.DataGridViewBackground;
        }

        #endregion

        #region Border

        [Category("Jade"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor BorderColorStyle { get; set; }

        public void ResetBorderColorStyle()
        {
            this.BorderColorStyle = this.Renderer.ColorTable.DataGridViewBorder;
        }

        public bool ShouldSerializeBorderColorStyle()
        {
            return this.BorderColorStyle != this.Renderer.ColorTable.DataGridViewBorder;
        }

        #endregion

        #region Protected

        protected bool HasRenderer { get { return this.Renderer != null && this.Renderer.Enabled == true; } }
        /// <summary>
        /// Only an exact 0x0 size counts as Size.Empty, so a 0x50 control still passes this check.
        /// </summary>
        protected bool CanUseRenderer { get { return this.HasRenderer == true && this.Size != Size.Empty; } }

        #endregion

        #region IBindingPropertyChanged

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Each override below calls its base first, so the change is complete before listeners
            // are notified.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region EventOverride

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            base.OnDataSourceChanged(e);
            this.OnPropertyChanged("DataSource");
        }

        #endregion

        #region PaintOverride

        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            if (this.CanUseRenderer == true)
            {
                // Covers the whole control from its origin rather than clipBounds or gridBounds,
                // so a 200x100 control paints (0,0,200,100) on every call.
                var clientRectangle = new Rectangle(Point.Empty, this.Size);
                // The same style is evaluated twice, with true and then false, to get the two ends
                // of the gradient.
                var backColorStart = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true);
                var backColorEnd = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false);
                // BackgroundColor is passed as the solid fill drawn beneath the gradient, and
                // round edges are turned off.
                this.Renderer.DrawBackground(graphics, clientRectangle, false, this.BackgroundColor, backColorStart, backColorEnd);

                // FixedSingle and Fixed3D both get the same one-pixel border in BorderColorStyle.
                if (this.BorderStyle != BorderStyle.None)
                {
                    var borderColor = this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle);
                    this.Renderer.DrawBorder(graphics, clientRectangle, borderColor, false);
                }
            }
            else
            {
                // Used when the renderer is missing, disabled or the control is 0x0, so the grid
                // keeps its stock appearance.
                base.PaintBackground(graphics, clipBounds, gridBounds);
            }
        }

        #endregion
    }
}

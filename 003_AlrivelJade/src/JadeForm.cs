namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Form whose background is painted by a JadeFormRenderer with the FormBackground style. As a
    /// renderer container it gives its Jade children their grounding colour; its BackColor follows
    /// the style's normal start colour so plain children blend in as well.
    /// </summary>
    public class JadeForm : Form, IJadeRendererContainer, IJadeBackGradientColorStyle, IBindingPropertyChanged {

        private GradientColor _backColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeForm() {
            this.Renderer = new JadeFormRenderer();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            this.ResetBackColorStyle();
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeFormRenderer Renderer { get; set; }

        JadeRenderer IJadeRendererContainer.Renderer {
            get { return this.Renderer; }
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor BackColorStyle {
            set {
                this._backColorStyle = value;
                JadeContainerHelper.ApplyBackColor(this, value);
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.FormBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.FormBackground;
        }

        protected bool HasRenderer {
            get { return this.Renderer != null && this.Renderer.Enabled; }
        }

        protected bool CanUseRenderer {
            get { return this.HasRenderer && this.Size != Size.Empty; }
        }

        protected virtual void OnPropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
            JadeContainerHelper.SetDisabled(this, this.HasRenderer ? this.Renderer : null);
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                this.Renderer.DrawBackground(e.Graphics, this.ClientRectangle, false, this.BackColor,
                    this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true),
                    this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false));
                return;
            }

            base.OnPaintBackground(e);
        }
    }
}

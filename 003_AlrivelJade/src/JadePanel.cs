namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Panel painted by a JadePanelRenderer with the Panel styles; as a renderer container it
    /// gives its Jade children their grounding colour.
    /// </summary>
    public class JadePanel : Panel, IJadeRendererContainer, IJadeBackGradientColorStyle, IBindingPropertyChanged {

        private const bool DefaultUseRoundEdges = false;

        private readonly BorderStyle DefaultBorderStyle = BorderStyle.None;

        private GradientColor _backColorStyle;
        private SingleColor _borderColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadePanel() {
            this.Renderer = new JadePanelRenderer();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            this.ResetBackColorStyle();
            this.ResetBorderColorStyle();
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadePanelRenderer Renderer { get; set; }

        JadeRenderer IJadeRendererContainer.Renderer {
            get { return this.Renderer; }
        }

        [Category("Jade")]
        public bool UseRoundEdges { get; set; }

        public void ResetUseRoundEdges() {
            this.UseRoundEdges = DefaultUseRoundEdges;
        }

        public bool ShouldSerializeUseRoundEdges() {
            return this.UseRoundEdges != DefaultUseRoundEdges;
        }

        /// <summary>
        /// Drawn by the renderer, so the native panel border stays off.
        /// </summary>
        [Category("Jade")]
        public new BorderStyle BorderStyle { get; set; }

        public void ResetBorderStyle() {
            this.BorderStyle = this.DefaultBorderStyle;
        }

        public bool ShouldSerializeBorderStyle() {
            return this.BorderStyle != this.DefaultBorderStyle;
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
            this.BackColorStyle = this.Renderer.ColorTable.PanelBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.PanelBackground;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor BorderColorStyle {
            set {
                this._borderColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._borderColorStyle;
            }
        }

        public void ResetBorderColorStyle() {
            this.BorderColorStyle = this.Renderer.ColorTable.PanelBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.PanelBorder;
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
                JadeContainerHelper.PaintBackground(this, this.Renderer, e.Graphics, new Rectangle(Point.Empty, this.Size),
                    this.BackColorStyle, this.BorderColorStyle, this.BorderStyle, this.UseRoundEdges);
                return;
            }

            base.OnPaintBackground(e);
        }
    }
}

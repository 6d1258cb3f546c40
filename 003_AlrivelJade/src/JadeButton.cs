namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Button painted by a JadeButtonRenderer while CanUseRenderer holds; hover, press, focus and
    /// disabled changes are kept as render state flags (JadeRenderStates) so the colour styles
    /// resolve per state.
    /// </summary>
    public class JadeButton : Button, IBindingPropertyChanged {

        private const bool DefaultUseRoundEdges = false;

        private readonly BorderStyle DefaultBorderStyle = BorderStyle.FixedSingle;

        private readonly Padding DefaultTextPadding = new Padding(3);
        private readonly Padding DefaultImagePadding = new Padding(3);

        private SingleColor _foreColorStyle;
        private GradientColor _backColorStyle;
        private SingleColor _borderColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeButton() {
            // The renderer must be assigned before the Reset calls, which read its colour table.
            this.Renderer = new JadeButtonRenderer();
            this.DoubleBuffered = true;

            this.ResetBackColorStyle();
            this.ResetBorderColorStyle();
            this.ResetForeColorStyle();
            this.ResetBorderStyle();
            this.ResetTextPadding();
            this.ResetImagePadding();
            JadeRenderStates.Track(this, () => this.Renderer, true);
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeButtonRenderer Renderer { get; set; }

        [Category("Jade")]
        public bool UseRoundEdges { get; set; }

        public void ResetUseRoundEdges() {
            this.UseRoundEdges = DefaultUseRoundEdges;
        }

        public bool ShouldSerializeUseRoundEdges() {
            return this.UseRoundEdges != DefaultUseRoundEdges;
        }

        [Category("Jade")]
        public BorderStyle BorderStyle { get; set; }

        public void ResetBorderStyle() {
            this.BorderStyle = this.DefaultBorderStyle;
        }

        public bool ShouldSerializeBorderStyle() {
            return this.BorderStyle != this.DefaultBorderStyle;
        }

        [Category("Jade")]
        public Padding TextPadding { get; set; }

        public void ResetTextPadding() {
            this.TextPadding = this.DefaultTextPadding;
        }

        public bool ShouldSerializeTextPadding() {
            return this.TextPadding != this.DefaultTextPadding;
        }

        [Category("Jade")]
        public Padding ImagePadding { get; set; }

        public void ResetImagePadding() {
            this.ImagePadding = this.DefaultImagePadding;
        }

        public bool ShouldSerializeImagePadding() {
            return this.ImagePadding != this.DefaultImagePadding;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor BackColorStyle {
            set {
                this._backColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.ButtonBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.ButtonBackground;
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
            this.BorderColorStyle = this.Renderer.ColorTable.ButtonBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.ButtonBorder;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor ForeColorStyle {
            set {
                this._foreColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._foreColorStyle;
            }
        }

        public void ResetForeColorStyle() {
            this.ForeColorStyle = this.Renderer.ColorTable.ButtonText;
        }

        public bool ShouldSerializeForeColorStyle() {
            return this.ForeColorStyle != this.Renderer.ColorTable.ButtonText;
        }

        protected bool HasRenderer {
            get {
                return (this.Renderer != null && this.Renderer.Enabled);
            }
        }

        protected bool CanUseRenderer {
            get {
                return this.HasRenderer && this.Size != Size.Empty;
            }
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
        }

        /// <summary>
        /// With the renderer in use the base painter is skipped, so the stock button face is not
        /// drawn; a disabled image is drawn in gray.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                Rectangle bounds = new Rectangle(Point.Empty, this.Size);
                Color groundingColor = JadeRenderer.EvaluateGroundingColor(this.BackColor, this.Parent);
                Color colorBgTop = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true);
                Color colorBgBottom = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false);

                this.Renderer.DrawBackground(e.Graphics, bounds, this.UseRoundEdges, groundingColor, colorBgTop, colorBgBottom);
                if (this.BorderStyle != BorderStyle.None) {
                    this.Renderer.DrawBorder(e.Graphics, bounds, this.UseRoundEdges, this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle));
                }

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                this.Renderer.DrawTextImage(e.Graphics, bounds, this.Font,
                    this.Renderer.EvaluateColorByRenderState(this.ForeColorStyle),
                    this.Text, false, this.AutoSize, this.TextAlign, this.TextPadding,
                    this.Image, this.ImageAlign, this.ImagePadding, this.Enabled);
                return;
            }

            base.OnPaint(e);
        }
    }
}

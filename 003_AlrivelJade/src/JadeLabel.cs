namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Label painted by a JadeLabelRenderer while CanUseRenderer holds: it blends into its parent,
    /// draws its own border, and takes the text colour from the style of its render state.
    /// </summary>
    public class JadeLabel : Label, IBindingPropertyChanged {

        private const bool DefaultUseRoundEdges = false;

        private readonly BorderStyle DefaultBorderStyle = BorderStyle.None;

        private SingleColor _foreColorStyle;
        private GradientColor _backColorStyle;
        private SingleColor _borderColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeLabel() {
            this.Renderer = new JadeLabelRenderer();
            this.DoubleBuffered = true;

            this.ResetBackColorStyle();
            this.ResetBorderColorStyle();
            this.ResetForeColorStyle();
            JadeRenderStates.Track(this, () => this.Renderer, false);
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeLabelRenderer Renderer { get; set; }

        [Category("Jade")]
        public bool UseRoundEdges { get; set; }

        public void ResetUseRoundEdges() {
            this.UseRoundEdges = DefaultUseRoundEdges;
        }

        public bool ShouldSerializeUseRoundEdges() {
            return this.UseRoundEdges != DefaultUseRoundEdges;
        }

        /// <summary>
        /// Drawn by the renderer, so the native label border stays off.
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
                this.Invalidate();
            }
            get {
                return this._backColorStyle;
            }
        }

        public void ResetBackColorStyle() {
            this.BackColorStyle = this.Renderer.ColorTable.LabelBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.LabelBackground;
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
            this.BorderColorStyle = this.Renderer.ColorTable.LabelBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.LabelBorder;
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
            this.ForeColorStyle = this.Renderer.ColorTable.LabelText;
        }

        public bool ShouldSerializeForeColorStyle() {
            return this.ForeColorStyle != this.Renderer.ColorTable.LabelText;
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
        /// The label's Padding pads both the text and the image; an auto-sized label keeps its
        /// text on one line.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if (this.CanUseRenderer) {
                Rectangle bounds = new Rectangle(Point.Empty, this.Size);
                Color groundingColor = JadeRenderer.EvaluateGroundingColor(this.BackColor, this.Parent);
                Color colorBgTop = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, true);
                Color colorBgBottom = this.Renderer.EvaluateColorByRenderState(this.BackColorStyle, false);

                this.Renderer.DrawBackground(e.Graphics, bounds, this.UseRoundEdges, groundingColor, colorBgTop, colorBgBottom);
                if (this.BorderStyle != BorderStyle.None) {
                    this.Renderer.DrawBorder(e.Graphics, bounds, this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle), this.UseRoundEdges);
                }

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                this.Renderer.DrawTextImage(e.Graphics, bounds, this.Font,
                    this.Renderer.EvaluateColorByRenderState(this.ForeColorStyle),
                    this.Text, this.AutoSize, this.TextAlign, this.Padding,
                    this.Image, this.ImageAlign, this.Padding);
                return;
            }

            base.OnPaint(e);
        }
    }
}

namespace Alrivel.Jade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Group box with a painted header band holding an image, the text and an optional expander.
    /// Clicking the expander, or setting IsExpanded, collapses the box to its header and expands
    /// it to its former height again. As a renderer container it gives its Jade children their
    /// grounding colour.
    /// </summary>
    public class JadeGroupBox : GroupBox, IJadeRendererContainer, IJadeBackGradientColorStyle, IBindingPropertyChanged {

        private const int ExpanderSize = 11;
        private const int ExpanderMargin = 5;
        private const bool DefaultUseRoundEdges = false;
        private const bool DefaultHasExpander = true;

        private readonly BorderStyle DefaultBorderStyle = BorderStyle.FixedSingle;
        private readonly Padding DefaultTextPadding = new Padding(3);
        private readonly Padding ImagePadding = new Padding(3, 0, 3, 0);
        private const ContentAlignment DefaultTextAlignment = ContentAlignment.MiddleLeft;
        private const ContentAlignment DefaultImageAlignment = ContentAlignment.MiddleLeft;

        private bool _isExpanded = true;
        private int _expandedHeight;
        private bool _hasExpander;
        private Image _image;
        private ContentAlignment _imageAlignment;
        private ContentAlignment _textAlignment;
        private Padding _textPadding;

        private GradientColor _backColorStyle;
        private GradientColor _headerColorStyle;
        private SingleColor _borderColorStyle;
        private SingleColor _foreColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeGroupBox() {
            this.Renderer = new JadeGroupBoxRenderer();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

            this.ResetBackColorStyle();
            this.ResetHeaderColorStyle();
            this.ResetBorderColorStyle();
            this.ResetForeColorStyle();
            this.ResetBorderStyle();
            this.ResetHasExpander();
            this.ResetTextPadding();
            this.ResetTextAlignment();
            this.ResetImageAlignment();
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeGroupBoxRenderer Renderer { get; set; }

        JadeRenderer IJadeRendererContainer.Renderer {
            get { return this.Renderer; }
        }

        /// <summary>
        /// False shows the header only; true gives the box back the height it had.
        /// </summary>
        [Category("Jade")]
        public bool IsExpanded {
            get { return this._isExpanded; }
            set {
                if (this._isExpanded == value) {
                    return;
                }
                this._isExpanded = value;
                if (value) {
                    this.Height = this._expandedHeight;
                } else {
                    this._expandedHeight = this.Height;
                    this.SetBoundsCore(this.Left, this.Top, this.Width, this.HeaderHeight, BoundsSpecified.Height);
                }
                this.Invalidate();
                this.OnPropertyChanged("IsExpanded");
            }
        }

        [Category("Jade")]
        public bool HasExpander {
            get { return this._hasExpander; }
            set {
                this._hasExpander = value;
                this.Invalidate();
            }
        }

        public void ResetHasExpander() {
            this.HasExpander = DefaultHasExpander;
        }

        public bool ShouldSerializeHasExpander() {
            return this.HasExpander != DefaultHasExpander;
        }

        [Category("Jade")]
        public Image Image {
            get { return this._image; }
            set {
                this._image = value;
                this.PerformLayout();
                this.Invalidate();
            }
        }

        [Category("Jade")]
        public ContentAlignment ImageAlignment {
            get { return this._imageAlignment; }
            set {
                this._imageAlignment = value;
                this.Invalidate();
            }
        }

        public void ResetImageAlignment() {
            this.ImageAlignment = DefaultImageAlignment;
        }

        public bool ShouldSerializeImageAlignment() {
            return this.ImageAlignment != DefaultImageAlignment;
        }

        [Category("Jade")]
        public ContentAlignment TextAlignment {
            get { return this._textAlignment; }
            set {
                this._textAlignment = value;
                this.Invalidate();
            }
        }

        public void ResetTextAlignment() {
            this.TextAlignment = DefaultTextAlignment;
        }

        public bool ShouldSerializeTextAlignment() {
            return this.TextAlignment != DefaultTextAlignment;
        }

        /// <summary>
        /// Pads the header text; its top and bottom also set the header height around the text.
        /// </summary>
        [Category("Jade")]
        public Padding TextPadding {
            get { return this._textPadding; }
            set {
                this._textPadding = value;
                this.PerformLayout();
                this.Invalidate();
            }
        }

        public void ResetTextPadding() {
            this.TextPadding = this.DefaultTextPadding;
        }

        public bool ShouldSerializeTextPadding() {
            return this.TextPadding != this.DefaultTextPadding;
        }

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
            this.BackColorStyle = this.Renderer.ColorTable.GroupBoxBackground;
        }

        public bool ShouldSerializeBackColorStyle() {
            return this.BackColorStyle != this.Renderer.ColorTable.GroupBoxBackground;
        }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientColor HeaderColorStyle {
            set {
                this._headerColorStyle = value;
                this.Invalidate();
            }
            get {
                return this._headerColorStyle;
            }
        }

        public void ResetHeaderColorStyle() {
            this.HeaderColorStyle = this.Renderer.ColorTable.GroupBoxHeaderBackground;
        }

        public bool ShouldSerializeHeaderColorStyle() {
            return this.HeaderColorStyle != this.Renderer.ColorTable.GroupBoxHeaderBackground;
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
            this.BorderColorStyle = this.Renderer.ColorTable.GroupBoxBorder;
        }

        public bool ShouldSerializeBorderColorStyle() {
            return this.BorderColorStyle != this.Renderer.ColorTable.GroupBoxBorder;
        }

        /// <summary>
        /// Colour of the header text.
        /// </summary>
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
            this.ForeColorStyle = this.Renderer.ColorTable.GroupBoxHeaderText;
        }

        public bool ShouldSerializeForeColorStyle() {
            return this.ForeColorStyle != this.Renderer.ColorTable.GroupBoxHeaderText;
        }

        /// <summary>
        /// The tallest of text, image and expander, plus the text padding above and below.
        /// </summary>
        [Browsable(false)]
        public int HeaderHeight {
            get {
                int content = Math.Max(this.Font.Height, ExpanderSize);
                if (this.Image != null) {
                    content = Math.Max(content, this.Image.Height);
                }
                return content + this.TextPadding.Top + this.TextPadding.Bottom;
            }
        }

        protected Rectangle HeaderRectangle {
            get { return new Rectangle(0, 0, this.Width, this.HeaderHeight); }
        }

        protected Rectangle ExpanderRectangle {
            get { return new Rectangle(this.Width - ExpanderSize - ExpanderMargin, (this.HeaderHeight - ExpanderSize) / 2, ExpanderSize, ExpanderSize); }
        }

        /// <summary>
        /// Children are laid out below the header.
        /// </summary>
        public override Rectangle DisplayRectangle {
            get {
                Padding padding = this.Padding;
                int top = this.HeaderHeight + padding.Top;
                return new Rectangle(padding.Left, top, Math.Max(0, this.Width - padding.Horizontal), Math.Max(0, this.Height - top - padding.Bottom));
            }
        }

        protected bool HasRenderer {
            get { return this.Renderer != null && this.Renderer.Enabled; }
        }

        protected bool CanUseRenderer {
            get { return this.HasRenderer && this.Size != Size.Empty; }
        }

        /// <summary>
        /// While collapsed the box keeps the header height; a height given explicitly is kept for
        /// the next expansion.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            if (!this._isExpanded) {
                if ((specified & BoundsSpecified.Height) != 0 && height != this.HeaderHeight) {
                    this._expandedHeight = height;
                }
                height = this.HeaderHeight;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            if (this.HasExpander && e.Button == MouseButtons.Left && this.ExpanderRectangle.Contains(e.Location)) {
                this.IsExpanded = !this.IsExpanded;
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
            JadeContainerHelper.SetDisabled(this, this.HasRenderer ? this.Renderer : null);
        }

        protected override void OnPaint(PaintEventArgs e) {
            if (!this.CanUseRenderer) {
                base.OnPaint(e);
                return;
            }

            Rectangle bounds = new Rectangle(Point.Empty, this.Size);
            JadeContainerHelper.PaintBackground(this, this.Renderer, e.Graphics, bounds, this.BackColorStyle, null, BorderStyle.None, this.UseRoundEdges);

            Rectangle header = this.HeaderRectangle;
            this.Renderer.DrawHeader(e.Graphics, header, this.UseRoundEdges,
                this.Renderer.EvaluateColorByRenderState(this.HeaderColorStyle, true),
                this.Renderer.EvaluateColorByRenderState(this.HeaderColorStyle, false));

            // The text keeps clear of the expander.
            Padding textPadding = this.TextPadding;
            if (this.HasExpander) {
                textPadding.Right += ExpanderSize + ExpanderMargin;
            }
            this.Renderer.DrawTextImage(e.Graphics, header, this.Font,
                this.Renderer.EvaluateColorByRenderState(this.ForeColorStyle),
                this.Text, this.TextAlignment, textPadding,
                this.Image, this.ImageAlignment, this.ImagePadding, this.Enabled);

            if (this.HasExpander) {
                JadeColorStyle table = this.Renderer.ColorTable;
                this.Renderer.DrawExpander(e.Graphics, this.ExpanderRectangle, this.IsExpanded,
                    this.Renderer.EvaluateColorByRenderState(table.GroupBoxExpanderSign),
                    this.Renderer.EvaluateColorByRenderState(table.GroupBoxExpanderBorder),
                    this.Renderer.EvaluateColorByRenderState(table.GroupBoxExpanderBackground));
            }

            if (this.BorderStyle != BorderStyle.None) {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                this.Renderer.DrawBorder(e.Graphics, bounds, this.Renderer.EvaluateColorByRenderState(this.BorderColorStyle), this.UseRoundEdges);
            }
        }
    }
}
